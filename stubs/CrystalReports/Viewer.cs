// Stand-in for the Crystal Reports WinForms viewer (CrystalDecisions.Windows.Forms): shows the
// rendered text of the report it is given.
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        object reportSource;

        public CrystalReportViewer()
        {
            Controls.Add(page);
        }

        public int ActiveViewIndex { get; set; }
        public bool DisplayGroupTree { get; set; }
        public bool EnableDrillDown { get; set; }
        public string SelectionFormula { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public string ViewTimeSelectionFormula { get; set; }

        /// <summary>The report shown; its text is rendered when it is set.</summary>
        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                page.Text = (value as ReportDocument)?.Render().Replace("\n", "\r\n") ?? string.Empty;
            }
        }

        public string PageText => page.Text;
    }
}
