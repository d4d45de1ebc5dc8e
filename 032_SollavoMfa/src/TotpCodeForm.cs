/*
 * Collects a six-digit code and a remember-me choice in a dialog, and the caller reads Code and
 * RememberMe after it closes. Typed keys are limited to digits and backspace, and Verify is
 * enabled only at exactly six characters. Only Verify copies the entered text into Code. Cancel
 * leaves Code unchanged and RememberMe false.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Sollavo.Mfa
{
    public partial class TotpCodeForm : Form
    {
        public TotpCodeForm()
        {
            InitializeComponent();
            _rememberMe = false;

            StringBuilder tooltipTxt = new StringBuilder("\t•30 minutes of inactivity will prompt reauthentication." + Environment.NewLine +
                                                            "\t•12 hours will prompt reauthentication, regardless of activity.");
            tooltipSecureCode.SetToolTip(picBoxSecureCode, tooltipTxt.ToString());

            tooltipTxt = new StringBuilder("\t•Checking this and entering a correct code will skip MFA authentication for 180 days." + Environment.NewLine +
                                                            "\t•MFA can be re-enabled earlier in setup assistant if desired.");
            toolTipRememberMe.SetToolTip(chkRememberMe, tooltipTxt.ToString());

            btnVerify.Enabled = false;
            // The error line shows only when the shared invalid-code counter, kept outside this
            // form, is above zero.
            lblErrorMsg.Visible = Wrapper.InvalidTotpCodeCounter.InvalidCodeCounter > 0;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _rememberMe = false;
            this.Close();
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            this.Code = txtCode.Text;
            _rememberMe = chkRememberMe.Checked;
            this.Close();
        }

        private void txtCode_TextChanged(object sender, EventArgs e)
        {
            // MaxLength is 6, so a length of 6 is a full code. Moving focus to Verify then lets
            // Enter submit it.
            btnVerify.Enabled = txtCode.Text.Length == 6;

            if (btnVerify.Enabled)
            {
                btnVerify.Focus();
            }
        }

        private void txtCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Inside a character class \b matches backspace, so only digits and backspace pass and
            // every other key is swallowed.
            if (!Regex.IsMatch(e.KeyChar.ToString(), @"[0-9\b]+"))
            {
                e.Handled = true;
            }
        }
    }
}
