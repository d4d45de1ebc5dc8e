using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	/// <summary>
	/// UC for New Jersey State Interview form.
	/// </summary>
	public partial class NJ: TitleInterviewPanel
	{
		/// <summary>
		/// Also assigned as the control's Name in InitializeComponent.
		/// </summary>
		public const string SCREEN_KEY = "NJ";

		/// <summary>
		/// <see cref="NJLogic"/>
		/// </summary>
		private NJLogic data;

		/// <summary>
		/// Constructor for New Jersey State Interview form.
		/// </summary>
		public NJ()
		{
			InitializeComponent();
		}

		/// <summary>
		/// NJ implementation of Data.
		/// To be called by saving objects to load UC data.
		/// </summary>
		public override XMLBean Data
		{
			get{
				data = new NJLogic();
				data.CountyCode = txtCountyCode.Text;
				// Only Yes is read, so leaving both buttons unchecked saves as false.
				data.Efile = rdoBtnEfile_Yes.Checked;
				data.FilingSeparately = chkFilingSeparately.Checked;
				data.NameHasChanged = chkNameHasChanged.Checked;
				data.NoMailNextYear = chkNoMailNextYear.Checked;
				// Amounts stay raw text; the currency rule is attached in SetValidationInfo.
				data.PropertyTaxes = txtPropertyTaxes.Text;
				data.RentYouPaid = txtRentPaid.Text;
				return data;
			}
			set{
				data = (NJLogic)value;
				txtCountyCode.Text = data.CountyCode;
				rdoBtnEfile_Yes.Checked = data.Efile;
				// No is set too, so a false value shows as No rather than both unchecked.
				rdoBtnEfile_No.Checked = !data.Efile;
				chkFilingSeparately.Checked = data.FilingSeparately;
				chkNameHasChanged.Checked = data.NameHasChanged;
				chkNoMailNextYear.Checked = data.NoMailNextYear;
				txtPropertyTaxes.Text = data.PropertyTaxes;
				txtRentPaid.Text = data.RentYouPaid;
			}
		}

		/// <summary>
		/// Used to attach the approriate validation properties to controls on this UC.
		/// </summary>
		/// <param name="c">Control for which validation is set.</param>
		public override void SetValidationInfo(Control c)
		{
			base.SetValidationInfo(c);
			switch(c.Name)
			{
				case "txtRentPaid":
				// Both amount boxes share one currency rule and error message; other controls get
				// only the base setup.
				case "txtPropertyTaxes":
					setValidation(Feature.ftCurrency);
					validationContext.errorMessage = "Amount not valid";
					break;
			}
		}
	}
}
