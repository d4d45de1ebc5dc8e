using System;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace FenteDor.LorviLin.Reports
{
    /// <summary>
    /// Displays a report in the report viewerl
    /// </summary>
    public partial class ReportViewer : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportViewer"/> class.
        /// </summary>
        public ReportViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Load event of the ReportViewer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReportViewer_Load(object sender, EventArgs e)
        {
            //need to change the forms title based on report being viewed
            if (String.Compare(LorviLinReports.RepSettings.ParamReportType, Properties.Settings.Default.DCRReportType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The title changes only for the report type in DCRReportType, compared without
                // regard to case. Any other report keeps the designer title "LorviLin". "US", and
                // any package code not listed here, gets DCRTitle with no package prefix. Business
                // codes such as DD, EE and RR therefore fall to the default.
                switch (LorviLinReports.RepSettings.ParamReportPackage.ToUpper())
                {
                    case "US":
                        this.Text = Properties.Settings.Default.DCRTitle;
                        break;
                    case "SS":
                        this.Text = Properties.Settings.Default.PkgTxtSCorp + " " + Properties.Settings.Default.DCRReportTitle;
                        break;
                    case "CC":
                        this.Text = Properties.Settings.Default.PkgTxtCCorp + " " + Properties.Settings.Default.DCRReportTitle;
                        break;
                    case "PP":
                        this.Text = Properties.Settings.Default.PkgTxtPartnership + " " + Properties.Settings.Default.DCRReportTitle;
                        break;
                    case "XX":
                        this.Text = Properties.Settings.Default.PkgTxtExemptOrg + " " + Properties.Settings.Default.DCRReportTitle;
                        break;
                    case "FF":
                        this.Text = Properties.Settings.Default.PkgTxtFiduciary + " " + Properties.Settings.Default.DCRReportTitle;
                        break;
                    case "BB":
                        this.Text = Properties.Settings.Default.PkgTxtEmplBenefit + " " + Properties.Settings.Default.DCRReportTitle;
                        break;
                    default:
                        this.Text = Properties.Settings.Default.DCRTitle;
                        break;
                }
            }
        }

        /// <summary>
        /// Closed event for the ReportViewer form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs"/> instance containing the event data.</param>
        private void ReportViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after closing in any way, including the window's close box, so the DialogResult
            // the caller reads after ShowDialog is OK.
            this.DialogResult = DialogResult.OK;
        }

    }
}
