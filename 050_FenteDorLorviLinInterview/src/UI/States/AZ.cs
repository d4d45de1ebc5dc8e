/*
 * Maps the Arizona interview screen to an AZLogic bean and back. The Data getter builds a new bean
 * from the current control states, the setter pushes a bean's values into the controls, and
 * SetValidationInfo marks the amount box for currency validation.
 */
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic.Validation;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public partial class AZ : Screens.TitleInterviewPanel
    {
        /// <summary>
        /// The designer assigns this key to the control's Name, so it also identifies the screen at
        /// run time.
        /// </summary>
        public const string SCREEN_KEY = "AZ";
        /// <summary>
        /// Holds the bean most recently built by the getter or passed to the setter.
        /// </summary>
        Logic.States.AZLogic data;
        public AZ() : base()
        {
            InitializeComponent();
        }

        public override Logic.XMLBean Data
        {
            get
            {
                // A new bean is made on every read, so changing an earlier returned bean does not
                // change the controls.
                this.data = new AZLogic();
                // Each answer is read from its Yes button only, so a pair with neither button
                // checked reads as false.
                data.MarriedFilingHoH = this.rbMarriedHoHYes.Checked;
                data.MFSClaimingOne = this.rbMFSOneDepYes.Checked;
                data.SpouseItemized = this.ckbSpouseItemized.Checked;
                data.ExciseTaxCredit = this.rbExciseTaxCreditYes.Checked;
                // The amount is copied as typed text, with no parsing here.
                data.ExciseTaxCreditAmount = this.AmountClaimed.Text;
                data.ElectronicallyFiling = this.rbElectronicallyFileYes.Checked;
                data.FederalPIN = this.rdbFederalPIN_Yes.Checked;
                data.SpouseFederalPIN = this.rdbSpouseFederalPIN_Yes.Checked;
                return this.data;
            }
            set
            {
                // The value must be an AZLogic, or the cast throws.
                data = (Logic.States.AZLogic)value;
                // A false value checks the No button, so each pair leaves its panel with one
                // button checked, and the getter's Yes-only reads return the same values.
                if (data.MarriedFilingHoH == true)
                {
                    this.rbMarriedHoHYes.Checked = true;
                }
                else
                {
                    this.rbMarriedFillingHoHNo.Checked = true;
                }
                if (data.MFSClaimingOne == true)
                {
                    this.rbMFSOneDepYes.Checked = true;
                }
                else
                {
                    this.rbMFSOneDepNo.Checked = true;
                }
                if (data.SpouseItemized == true)
                {
                    this.ckbSpouseItemized.Checked = true;
                }
                else
                {
                    this.ckbSpouseItemized.Checked = false;
                }
                if (data.ExciseTaxCredit == true)
                {
                    this.rbExciseTaxCreditYes.Checked = true;
                }
                else
                {
                    this.rbExciseTaxCreditNo.Checked = true;
                }
                this.AmountClaimed.Text = data.ExciseTaxCreditAmount;

                if (data.ElectronicallyFiling == true)
                {
                    this.rbElectronicallyFileYes.Checked = true;
                }
                else
                {
                    this.rbElectronicallyFileNo.Checked = true;
                }
                if (data.FederalPIN == true)
                {
                    this.rdbFederalPIN_Yes.Checked = true;
                }
                else
                {
                    this.rdbFederalPIN_No.Checked = true;
                }
                if (data.SpouseFederalPIN == true)
                {
                    this.rdbSpouseFederalPIN_Yes.Checked = true;
                }
                else
                {
                    this.rdbSpouseFederalPIN_No.Checked = true;
                }
            }
        }

        #region Validation

        public override void SetValidationInfo(Control c)
        {
            base.SetValidationInfo(c);
            // This matches the Name set in the designer, so renaming that text box stops this
            // check from applying.
            if (c.Name == "AmountClaimed")
            {
                setValidation(Feature.ftCurrency);
                validationContext.errorMessage = "Amount not valid";
            }
        }
        #endregion

    }
}
