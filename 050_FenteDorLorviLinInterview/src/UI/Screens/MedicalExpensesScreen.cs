/*
 * Converts five medical expense boxes to and from a MedicalExpenses object. Three boxes hold
 * currency amounts and two hold mile counts, each checked by its own validation rule before Data
 * reads them.
 */
using System;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>
    /// <para>
    /// Medical Expenses.
    /// </para>
    /// </summary>
    public partial class MedicalExpensesScreen : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "MEDICAL_EXPENSES_SCREEN";
        private MedicalExpenses data;

        public MedicalExpensesScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SetValidationInfo()
        /// </summary>
        /// <param name="c"></param>
        public override void SetValidationInfo(Control c)
        {
            base.SetValidationInfo(c);
            // Amount boxes take the currency rule, and the two mile boxes take the integer rule
            // with their own message. Any other name is handled by the base only.
            switch (c.Name)
            {
                case "txtMedicalInsurance":
                case "txtDoctors":
                case "txtPrescriptionDrugs":
                    setValidation(Logic.Validation.Feature.ftCurrency);
                    validationContext.errorMessage = "Medical expense amount not valid";
                    break;
                case "txMedicalMiles":
                case "txtOtherMiles":
                    setValidation(Logic.Validation.Feature.ftInteger);
                    validationContext.errorMessage = "Miles not valid";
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
                data = new MedicalExpenses(MainForm.DataDir);

                // Mile counts are also read with Convert.ToDecimal, so integer text such as "120"
                // becomes 120m. Any non-numeric box makes the getter throw.
                data.MedicalInsurance = Convert.ToDecimal(txtMedicalInsurance.Text);
                data.DoctorsExpenses = Convert.ToDecimal(txtDoctors.Text);
                data.PrescriptionExpenses = Convert.ToDecimal(txtPrescriptionDrugs.Text);
                data.MedicalMiles = Convert.ToDecimal(txMedicalMiles.Text);
                data.OtherTransportation = Convert.ToDecimal(txtOtherMiles.Text);

                return data;
            }

            set
            {
                // A value that is not a MedicalExpenses makes this cast throw.
                data = (MedicalExpenses)value;

                txtMedicalInsurance.Text = data.MedicalInsurance.ToString();
                txtDoctors.Text = data.DoctorsExpenses.ToString();
                txtPrescriptionDrugs.Text = data.PrescriptionExpenses.ToString();
                txMedicalMiles.Text = data.MedicalMiles.ToString();
                txtOtherMiles.Text = data.OtherTransportation.ToString();
            }
        }
    }
}
