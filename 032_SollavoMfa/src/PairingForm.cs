/*
 * Shows a pairing dialog with a barcode image and a read-only manual code, both passed to the
 * constructor, plus tooltips, a copy-code button and help opened by a link or F1. The caller reads
 * Result after the dialog closes. Continue, or Enter as the accept button, sets Paired. Cancel, or
 * Escape as the cancel button, sets Cancelled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Eldetec.MultiFactorAuthentication.Totp.Enum;
using System.IO;

namespace Sollavo.Mfa
{
    public partial class PairingForm : Form
    {
        public PairingForm(Image image, string id)
        {
            // The image reaches the picture box only when the form is first shown. The id fills
            // the manual-code box at the end of this constructor.
            Image = image;
            Id = id;

            InitializeComponent();

            StringBuilder tooltipTxt = new StringBuilder("        There are many authenticator" + Environment.NewLine +
                                                         "        applications out there.  Here are" + Environment.NewLine +
                                                         "        a few we recommend:" + Environment.NewLine + Environment.NewLine +
                                                         "\t•Contoso Authenticator" + Environment.NewLine +
                                                         "\t•Google Authenticator" + Environment.NewLine +
                                                         "\t•Microsoft Authenticator");
            pairingToolTip.SetToolTip(protectInfo, tooltipTxt.ToString());

            tooltipTxt = new StringBuilder("This code can be used for" + Environment.NewLine +
                                                "manual set up or recovering your" + Environment.NewLine +
                                                "account. Save a copy of this code" + Environment.NewLine +
                                                    "to a secure location in case your" + Environment.NewLine +
                                                "device is lost or stolen.");
            manualPairingToolTip.SetToolTip(pictInfoIcon, tooltipTxt.ToString());

            txtManualCode.Text = Id;
        }

        private void PairingForm_Shown(object sender, EventArgs e)
        {
            // Shown fires once, after the form first appears, so the barcode box is empty until
            // then.
            imgBarCode.Image = Image;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            Result = PairResult.Paired;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Result = PairResult.Cancelled;
            Close();
        }

        private void lnklblNeedHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The help file is found in a Help folder under the application's base directory, not
            // under the working directory.
            string chm = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), "fedgen.chm");
            Wrapper.HH1Interop.HtmlHelp_HelpContext(this.Handle.ToInt32(), chm, 3112);
        }

        [STAThread]
        private void btnCopyManualCode_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on a null or empty string, so this depends on a non-empty
            // id.
            Clipboard.SetText(txtManualCode.Text);
        }

        private void PairingForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so F1 reaches this handler even when a child control has focus.
            // Passing null event args works because the link handler never reads them.
            if (e.KeyData == Keys.F1)
            {
                lnklblNeedHelp_LinkClicked(sender, null);
            }
        }
    }
}
