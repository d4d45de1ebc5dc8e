using System;
using System.Linq;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic;

namespace FenteDor.LorviLin.Interview.UI.States
{
    /// <summary>
    /// Kansas State Interview Screen
    /// </summary>
    public partial class KS : TitleInterviewPanel
    {
        /// <summary>
        /// Contains the XML string data for the class.
        /// </summary>
        private KSLogic data = null;

        /// <summary>
        /// The key for the screen.  This is the OData property path for the screen
        /// found under "Returns" in the OData document.
        /// </summary>
        public new const string SCREEN_KEY = "KS";

        /// <summary>
        /// Constructor for the screen.
        /// </summary>
        public KS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selecting the whole code on entry lets typing replace a saved value; with MaxLength 6, a
        /// full box would otherwise refuse new keys.
        /// </summary>
        private void txtSchoolDistNumber_Enter(object sender, EventArgs e)
        {
            txtSchoolDistNumber.SelectAll();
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
            /// <returns>a serialized XML string as a KSLogic class</returns>
            get
            {
                // A new KSLogic is built on every read, so callers get a snapshot rather than the
                // object passed to the setter.
                data = new KSLogic();
                data.NameOrAddressChanged = chkNameOrAddressChanged.Checked;
                // Stored as typed. The designer caps it at 6 characters, e.g. "123 AB" is a
                // three-digit district, one space and a two-letter county.
                data.SchoolDistNumber = txtSchoolDistNumber.Text;
                // If neither button is checked, this reads as false, the same as No.
                data.EfileThisReturn = rdoBtn_Yes.Checked;
                return data;
            }

            // Sets the data that's in data serialized and parsed as KSLogic class.
            set
            {
                // The value must be a KSLogic; any other XMLBean makes this cast throw.
                data = (KSLogic)value;
                chkNameOrAddressChanged.Checked = data.NameOrAddressChanged;
                txtSchoolDistNumber.Text = data.SchoolDistNumber;

                // To avoid situations where neither radio button is selected and a saved return is loaded,
                // for every value that isn't the "Yes" radio button ensure the "No" radio button is selected
                    rdoBtn_Yes.Checked = data.EfileThisReturn;
                    rdoBtn_No.Checked = !data.EfileThisReturn;
             
                
            }
        }
    }
}
