using System;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Reports
{
    /// <summary>
    /// Confirms the report picked on the selection screen and runs it. OK shows (or prints) the
    /// selected report for this workstation; Cancel leaves DialogResult Cancel for the caller.
    /// </summary>
    public class ReportCriteria : Form
    {
        private ReportSettings repSettings;
        private Label reportLabel = new Label();
        private Button okButton = new Button();
        private Button cancelButton = new Button();

        public ReportCriteria(ReportSettings reportSettings)
        {
            repSettings = reportSettings;

            Text = Properties.Resources.stringEqualityCriteria;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(360, 90);
            reportLabel.SetBounds(12, 12, 336, 20);
            okButton.SetBounds(192, 52, 75, 23);
            okButton.Text = "OK";
            okButton.Click += okButton_Click;
            cancelButton.SetBounds(273, 52, 75, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { reportLabel, okButton, cancelButton });
            Load += ReportCriteria_Load;
        }

        private void ReportCriteria_Load(object sender, EventArgs e)
        {
            reportLabel.Text = ReportSelection.SelectedReportList[0].Text;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Subitem 2 of the selected row is the report's full path (see LoadReportListView).
            Hide();
            LorviLinReports.DisplayReportForm(ReportSelection.SelectedReportList[0].SubItems[2].Text, repSettings.ParamReportWkstNum);
            DialogResult = DialogResult.OK;
        }
    }
}
