/*
 * Collects traditional and Roth IRA contribution amounts for the taxpayer and, under filing status
 * 3, the spouse. onActivate reads the status from the filing status screen and lays out one or two
 * columns, while Data moves the four amounts between the text boxes and an IRAContributions
 * object.
 */
using System;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>
    /// <para>
    /// IRAContributionsScreen:
    /// Traditional IRA Taxpayer
    /// Traditional IRA Spouse
    /// Roth IRA Taxpayer
    /// Roth IRA Spouse
    /// </para>
    /// </summary>
    public partial class IRAContributionsScreen : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "IRA_CONTRIBUTIONS_SCREEN";
        private IRAContributions data;

        public IRAContributionsScreen()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the designer text holds the {0}
            // placeholder that String.Format fills with the year setting.
            lblTraditionalIRA.Text = String.Format(lblTraditionalIRA.Text, Properties.Settings.Default.FourDigitYear);
            lblRothIRA.Text = String.Format(lblRothIRA.Text, Properties.Settings.Default.FourDigitYear);
        }

        /// <summary>
        /// SetValidationInfo()
        /// </summary>
        /// <param name="c"></param>
        public override void SetValidationInfo(Control c)
        {
            base.SetValidationInfo(c);
            // The four amount boxes share the currency rule and one message; any other control
            // gets only the base handling.
            switch (c.Name)
            {
                case "txtTTraditionalIRA":
                case "txtTRothIRA":
                case "txtSTraditionalIRA":
                case "txtSRothIRA":
                    setValidation(Logic.Validation.Feature.ftCurrency);
                    validationContext.errorMessage = "Amount donated not valid";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Data()
        /// </summary>
        override public XMLBean Data
        {
            get
            {
                // A new object is built on every read, and the filing status is copied from the
                // filing status screen as it stands at that moment.
                data = new IRAContributions(MainForm.DataDir);
                data.FFilingStatus = ((FilingStatus)MainForm.FilingStatusScreen.Data).ClientFilingStatus;
                // Convert.ToDecimal throws on non-numeric text, and the spouse boxes are read even
                // while their column is hidden.
                data.TraditionalIRATaxpayer = Convert.ToDecimal(txtTTraditionalIRA.Text);
                data.TraditionalIRASpouse = Convert.ToDecimal(txtSTraditionalIRA.Text);
                data.RothIRATaxpayer = Convert.ToDecimal(txtTRothIRA.Text);
                data.RothIRASpouse = Convert.ToDecimal(txtSRothIRA.Text);
                return data;
            }
            set
            {
                // If the value is of another type, this cast throws; the filing status is not
                // written back to any control.
                data = (IRAContributions)value;
                txtTTraditionalIRA.Text = data.TraditionalIRATaxpayer.ToString();
                txtSTraditionalIRA.Text = data.TraditionalIRASpouse.ToString();
                txtTRothIRA.Text = data.RothIRATaxpayer.ToString();
                txtSRothIRA.Text = data.RothIRASpouse.ToString();
            }
        }

        public override void onActivate()
        {
            int filingStatus = ((FilingStatus)MainForm.FilingStatusScreen.Data).ClientFilingStatus;
            loadScreen(filingStatus);
        }

        #region Loader

        /// <summary>
        /// loadScreen()
        /// </summary>
        /// <param name="filingStatus"></param>
        private void loadScreen(int filingStatus)
        {
            switch (filingStatus)
            {
                // With designer widths (container 464, label left 20, columns 126 and 114), the
                // label becomes 464-20-126-114 = 204 wide, the taxpayer column moves to 224 and
                // the spouse column to 350, so the spouse column ends at 464.
                case 3:
                {
                    lblTraditionalIRA.Width = pnlContributions.Width - lblTraditionalIRA.Left - pnlTContributions.Width - pnlSContributions.Width;
                    lblRothIRA.Width = pnlContributions.Width - lblRothIRA.Left - pnlTContributions.Width - pnlSContributions.Width;
                    pnlTContributions.Left = lblTraditionalIRA.Left + lblTraditionalIRA.Width;
                    pnlSContributions.Left = pnlTContributions.Left + pnlTContributions.Width;
                    pnlSContributions.Visible = true;
                    break;
                }
                default:
                {
                    // Without the spouse column, the label grows to 464-20-126 = 318 and the
                    // taxpayer column sits at 338. Its position follows the traditional label
                    // only.
                    lblTraditionalIRA.Width = pnlContributions.Width - lblTraditionalIRA.Left - pnlTContributions.Width;
                    lblRothIRA.Width = pnlContributions.Width - lblRothIRA.Left - pnlTContributions.Width;
                    pnlTContributions.Left = lblTraditionalIRA.Left + lblTraditionalIRA.Width;
                    pnlSContributions.Visible = false;
                    break;
                }
            }
        }
        #endregion Loader
    }
}
