using System.Linq;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic;

namespace FenteDor.LorviLin.Interview.UI.States
{
    /// <summary>
    /// KY State Interview Screen
    /// </summary>
    public partial class KY : TitleInterviewPanel
    {
        /// <summary>
        /// Contains the XML string data for the class.
        /// </summary>
        private KYLogic data = null;

        /// <summary>
        /// The key for the screen.  This is the OData property path for the screen
        /// found under "Returns" in the OData document.
        /// </summary>
        public new const string SCREEN_KEY = "KY";

        /// <summary>
        /// Constructor for the screen.
        /// </summary>
        public KY()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets/Sets the XML data from an XmlBean and returns a XmlBean as they are set.
        /// </summary>
        /// <value>
        /// Returns only a XmlBean
        /// </value>
        public override XMLBean Data
        {
            /// <summary>
            /// Gets the data.
            /// </summary>
            /// <returns>a serialized XML string as a KYLogic class</returns>
            get
            {
                // Each read builds a new KYLogic. A pair with neither button checked reads as
                // false, the same as No.
                data = new KYLogic();
                data.SpNationalGuardMember = rdbSpNationalGuardMember_Yes.Checked;
                data.TpNationalGuardMember = rdbTpNationalGuardMember_Yes.Checked;
                data.DoYouWantToEfile = rdobtnEfile_Yes.Checked;
                return data;
            }

            // Sets the data that's in data serialized and parsed as KYLogic class.
            set
            {
                // The value must be a KYLogic; any other XMLBean makes this cast throw.
                data = (KYLogic)value;
                // Each Yes/No pair sits in its own panel, so a pair is exclusive only within that
                // panel. Setting Yes to false does not check No, so both buttons are written to
                // keep one selected.
                rdbSpNationalGuardMember_Yes.Checked = data.SpNationalGuardMember;
                rdbSpNationalGuardMember_No.Checked = !data.SpNationalGuardMember;

                rdbTpNationalGuardMember_Yes.Checked = data.TpNationalGuardMember;
                rdbTpNationalGuardMember_No.Checked = !data.TpNationalGuardMember;

                rdobtnEfile_Yes.Checked = data.DoYouWantToEfile;
                rdobtnEfile_No.Checked = !data.DoYouWantToEfile;
            }
        }
    }
}
