using System;
using System.Collections.Generic;
using System.Resources;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Windows.Forms;
using System.Reflection;

namespace FenteDor.LorviLin.Reports
{
    /// <summary>
    /// Carries the parameters and print options for a report run. The string parameters start as
    /// String.Empty, not null.
    /// </summary>
    public class ReportSettings
    {

        /// <summary>
        /// Uses the same resource base name as Properties.Resources, but each ReportSettings object
        /// builds its own ResourceManager.
        /// </summary>
        private System.Resources.ResourceManager _resMgr = new ResourceManager("FenteDor.LorviLin.Reports.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

        private bool _userIsTraining = false;

        /// <summary>
        /// Gets a value indicating whether [user is training].
        /// </summary>
        /// <value><c>true</c> if [user is training]; otherwise, <c>false</c>.</value>
        public bool UserIsTraining
        {
            get { return _userIsTraining; }
            set { _userIsTraining = value; }
        }

        /// <summary>
        /// Gets the RM.
        /// </summary>
        /// <value>The RM.</value>
        public ResourceManager ResMgr
        {
            get { return _resMgr; }
        }

        // parameters to be passed to the report
        private string _paramReportType = String.Empty;
        /// <summary>
        /// Gets or sets the param report type.
        /// </summary>
        /// <value>The type of the param report.</value>
        public string ParamReportType
        {
            get { return _paramReportType; }
            set { _paramReportType = value; }
        }

        private string _paramUserName = String.Empty;
        /// <summary>
        /// Gets or sets the name of the param user.
        /// </summary>
        /// <value>The name of the param user.</value>
        public string ParamUserName
        {
            get { return _paramUserName; }
            set { _paramUserName = value; }
        }

        private string _paramReportPackage = String.Empty;
        /// <summary>
        /// Gets or sets the param report package.
        /// </summary>
        /// <value>The param report package.</value>
        public string ParamReportPackage
        {
            get { return _paramReportPackage; }
            set { _paramReportPackage = value; }
        }

        private string _paramReportTIN = String.Empty;
        /// <summary>
        /// Gets or sets the param report TIN.
        /// </summary>
        /// <value>The param report TIN.</value>
        public string ParamReportTIN
        {
            get { return _paramReportTIN; }
            set { _paramReportTIN = value; }
        }

        private string _paramReportWkstNum = String.Empty;
        /// <summary>
        /// Gets or sets the param report work station number.
        /// </summary>
        /// <value>The param report work station number.</value>
        public string ParamReportWkstNum
        {
            get { return _paramReportWkstNum; }
            set { _paramReportWkstNum = value; }
        }

        /// <summary>
        /// Gets or sets the report doc.
        /// </summary>
        /// <value>The report doc.</value>
        private ReportDocument _reportDoc = new ReportDocument();
        /// <summary>
        /// Each settings object starts with its own new ReportDocument. The setter swaps in another
        /// one.
        /// </summary>
        public ReportDocument ReportDoc
        {
            get { return _reportDoc; }
            set { _reportDoc = value; }
        }

        private List<string> _labelStyles = new List<string>();
        /// <summary>
        /// Gets or sets the label styles.
        /// </summary>
        /// <value>The label styles.</value>
        public List<string> LabelStyles
        {
            get { return _labelStyles; }
            set { _labelStyles = value; }
        }

        private string _printDestination = String.Empty;
        /// <summary>
        /// Gets or sets the print destination.
        /// </summary>
        /// <value>The print destination.</value>
        public string PrintDestination
        {
            get { return _printDestination; }
            set { _printDestination = value; }
        }

    
        /// <summary>
        /// PageMargins is a value type. The getter returns a copy, so change the copy and assign it
        /// back. Until set, all four margins are zero.
        /// </summary>
        private PageMargins _margins;
        /// <summary>
        /// Gets or sets the margins.
        /// </summary>
        /// <value>The margins.</value>
        public PageMargins Margins
        {
            get { return _margins; }
            set { _margins = value; }
        }

        private bool _autoPrint;
        /// <summary>
        /// Gets or sets a value indicating whether [auto print].
        /// </summary>
        /// <value><c>true</c> if [auto print]; otherwise, <c>false</c>.</value>
        public bool AutoPrint
        {
            get { return _autoPrint; }
            set { _autoPrint = value; }
        }

        // create local constants for the report packages and for the custom reports
        // so that the report can math what is in the database
        public string[] BusinessPackages = new string[] { "BB", "CC", "DD", "EE", "FF", "PP", "RR", "SS", "XX" };
        /// <summary>
        /// These codes are compared with package values stored in the database. SQLLabelQuery lists
        /// the same four codes inline, so a change here must be made there too.
        /// </summary>
        public string[] IndividualPackages = new string[] { "US", "GG", "MM", "PR" };

        /// <summary>
        /// Custom report file names are held in upper case with their .RPT extension, split into
        /// letter and postcard layouts.
        /// </summary>
        public string[] LetterCustomReports = new string[] { "CRORGANIZER.RPT", "CRTAXCAL.RPT" };
        public string[] PostcardCustomReports = new string[] { "CRFRONT.RPT", "CRMISSING1.RPT", "CRMISSINGFRONT.RPT", "CRMOVING.RPT", "CRTHANKS1.RPT" };
    }
}
