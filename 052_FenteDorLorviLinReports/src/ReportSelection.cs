using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace FenteDor.LorviLin.Reports
{
    public partial class ReportSelection : Form
    {

        #region USE CASE TW.REPORTS.3 Print Report Selection Screen

        /// <summary>
        /// Static, so the list outlives each form instance. The caller fills it before the form is
        /// shown. It must hold at least one item when the form loads, because Load selects item 0.
        /// Cancel empties it.
        /// </summary>
        private static List<ListViewItem> _reports = new List<ListViewItem>();

        /// <summary>
        /// Gets or sets the reports.
        /// </summary>
        /// <value>The reports.</value>
        public static List<ListViewItem> Reports
        {
            get { return _reports; }
            set { _reports = value; }
        }


        /// <summary>
        /// Holds twReportListView.SelectedItems, which follows that control's selection. Clearing
        /// the control's items on Cancel or closing leaves this collection empty.
        /// </summary>
        private static ListView.SelectedListViewItemCollection _selectedReportList;
        /// <summary>
        /// Gets or sets the selected report list.
        /// </summary>
        /// <value>The selected report list.</value>
        public static ListView.SelectedListViewItemCollection SelectedReportList
        {
            get { return _selectedReportList; }
            set { _selectedReportList = value; }
        }

        private ReportSettings repSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSelection"/> class.
        /// </summary>
        /// <param name="package">The package.</param>
        /// <param name="reportType">Report type must match enum ReportTypeFlag.</param>
        /// <param name="reportSettings">The report settings.</param>
        public ReportSelection(string package, string reportType, ReportSettings reportSettings)
        {
            InitializeComponent();

            // save the settings localy
            repSettings = reportSettings;
        }

        #endregion

        /// <summary>
        /// Handles the Click event of the selectReportOKButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void selectReportOKButton_Click(object sender, EventArgs e)
        {
            // This form is hidden while the criteria form runs as a modal dialog. If the criteria
            // step is cancelled, this form goes through the same cancel path as its own Cancel
            // button.
            _selectedReportList = twReportListView.SelectedItems;
            if (_selectedReportList.Count > 0)
            {
                this.Hide();
                LorviLinReports.ReportCriteriaForm.ShowDialog();

                if (LorviLinReports.ReportCriteriaForm.DialogResult == DialogResult.Cancel)
                    selectReportCancelButton_Click(sender, e);
            }
            else
            {
                MessageBox.Show(Properties.Resources.noReportSelectedMessage);
                // Setting None keeps this dialog open so the user can still pick a report.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Handles the Click event of the selectReportCancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void selectReportCancelButton_Click(object sender, EventArgs e)
        {
            // Clears the shared Reports list as well as the view, so a later selection screen
            // shows only the reports added after this cancel.
            Reports.Clear();
            twReportListView.Items.Clear();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handles the Click event of the selectReportHelpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void selectReportHelpButton_Click(object sender, EventArgs e)
        {
            // The help file is fedgen.chm in the configured help folder under the application base
            // directory. The context number is passed through unchanged.
            string helpFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.LorviLinHelpFolder), "fedgen.chm");
            HH1Interop.HtmlHelp_HelpContext(this.Handle.ToInt32(), helpFile, 2999u);
        }

        /// <summary>
        /// Handles the FormClosing event of the TWSelectReport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void TWSelectReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A ListViewItem can belong to only one ListView at a time, so the items go back to
            // the static Reports list here and the next form's Load can add them again without an
            // exception.
            twReportListView.Items.Clear();
        }

        /// <summary>
        /// Handles the Load event of the TWSelectReport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TWSelectReport_Load(object sender, EventArgs e)
        {
            // set the tool tips for the form
            System.Windows.Forms.ToolTip tt = new System.Windows.Forms.ToolTip();
            tt.SetToolTip(selectReportOKButton, "Accept Report");
            tt.SetToolTip(selectReportCancelButton, "Cancel Report");
            tt.SetToolTip(selectReportHelpButton, "Select a Report to Print Help");

            // clear the list
            twReportListView.Items.Clear();
            // add the items for the package
            foreach (ListViewItem lvi in Reports)
                twReportListView.Items.Add(lvi);

            // make the first selection
            twReportListView.Items[0].Selected = true;
        }

        /// <summary>
        /// Handles the DoubleClick event of the twReportListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void twReportListView_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so a double-click accepts exactly one report, the same way OK
            // does.
            selectReportOKButton_Click(sender, e);
        }

        /// <summary>
        /// Handles the KeyPress event of the ReportSelection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void ReportSelection_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape before the focused control does.
            if (e.KeyChar == (Char)Keys.Escape)
            {
                selectReportCancelButton.PerformClick();
            }
        }

        /// <summary>
        /// Handles the Shown event of the ReportSelection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReportSelection_Shown(object sender, EventArgs e)
        {
            // Focus is set on Shown rather than Load because a control can take focus only once
            // the form is visible.
            selectReportOKButton.Focus();
        }

        /// <summary>
        /// Handles the KeyDown event of the ReportSelection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void ReportSelection_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain F1 opens help. Shift+F1 does not.
            if (e.KeyData == Keys.F1)
                selectReportHelpButton.PerformClick();
        }

        /// <summary>
        /// Handles the ColumnClick event of the twReportListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void twReportListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Only the order flips. The clicked column (e.Column) is ignored. If Sorting is None,
            // a click changes nothing. The designer starts the list as Ascending.
            if (twReportListView.Sorting == SortOrder.Ascending)
            {
                //Change the sort order.
                twReportListView.Sorting = SortOrder.Descending;
                return;
            }

            if (twReportListView.Sorting == SortOrder.Descending)
            {
                //Change the sort order.
                twReportListView.Sorting = SortOrder.Ascending;
                return;
            }

        }

    }
}
