/*
 * Maps the two radio buttons to Location.WhereTaxpayerLive, using 1 for the United States and 2
 * for outside it.
 */
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>
    /// <para>
    /// LocationScreen:
    /// Location
    /// </para>
    /// </summary>
    public partial class LocationScreen : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "LOCATION_SCREEN";
        private Location data;

        public LocationScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Data()
        /// </summary>
        override public XMLBean Data
        {
            get
            {
                data = new Location(MainForm.DataDir);

                // If neither button is checked, this getter never assigns WhereTaxpayerLive. Both
                // buttons sit in the same panel, so checking one clears the other.
                if (this.rbUnitedStates.Checked == true)
                    data.WhereTaxpayerLive = 1;

                if (this.rbOutsideTheUnitedStates.Checked == true)
                    data.WhereTaxpayerLive = 2;

                return data;
            }
            set
            {
                data = (Location)value;
                // Any value other than 1 or 2 falls back to the United States button, so the
                // screen always shows a choice.
                switch (data.WhereTaxpayerLive)
                {
                    case 1:
                        this.rbUnitedStates.Checked = true;
                        break;
                    case 2:
                        this.rbOutsideTheUnitedStates.Checked = true;
                        break;
                    default:
                        this.rbUnitedStates.Checked = true;
                        break;
                }
            }
        }
    }
}
