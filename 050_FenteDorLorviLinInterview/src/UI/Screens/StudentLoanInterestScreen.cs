using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
	/// <summary>	
	/// A student loan interest interview screen for managing the logic behind Student Loan Interest.
	/// </summary>
	public partial class StudentLoanInterestScreen : TitleInterviewPanel
	{
		/// <summary>
		/// Defines the unique key associated with this interview screen.
		/// </summary>
		public const string SCREEN_KEY = "STUDENT_LOAN_INTEREST_SCREEN";

		/// <summary>
		/// Initializes a new instance of the <see cref="StudentLoanInterestScreen"/> object.
		/// </summary>
		public StudentLoanInterestScreen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the data object that is used by this interview screen.
		/// </summary>
		public override Logic.XMLBean Data
		{
			get
			{
				data = new Logic.StudentLoanInterest(MainForm.DataDir);

				data.FFilingStatus = ((Logic.FilingStatus)MainForm.FilingStatusScreen.Data).ClientFilingStatus;
				// Convert.ToDecimal parses with the current culture. It throws FormatException on
				// an empty box or on text such as "1.2.3", which the key filter still lets
				// through.
				data.StudentLoanInterestTaxpayer = Convert.ToDecimal(txtTSLI.Text);
				// The spouse box is read even while hidden, so text left in it is still sent for a
				// non-joint return.
				data.StudentLoanInterestSpouse = Convert.ToDecimal(txtSSLI.Text);		
				return data;
			}
			set
			{
				data = (Logic.StudentLoanInterest)value;
				txtTSLI.Text = data.StudentLoanInterestTaxpayer.ToString();
				txtSSLI.Text = data.StudentLoanInterestSpouse.ToString();
			}
		}

		/// <summary>
		/// Method called by the main interview forum when this screen is activated.
		/// </summary>
		public override void onActivate()
		{
			int filingStatus = ((Logic.FilingStatus)MainForm.FilingStatusScreen.Data).ClientFilingStatus;		
			loadScreen(filingStatus);
		}

		private void loadScreen(int filingStatus)
		{
			if (filingStatus == (int)Logic.FilingStatus.FilingStatusEnum.MFS)
			{
				// At designer sizes the label gets 441 - 21 - 115 - 125 = 180, the taxpayer column
				// starts at 201 and the spouse column at 316. Otherwise the label gets 305 and the
				// taxpayer column starts at 326.
				lblSLI.Width = pnlSLI.Width - lblSLI.Left - pnlTaxpayer.Width - pnlSpouse.Width;
				pnlTaxpayer.Left = lblSLI.Left + lblSLI.Width;
				pnlSpouse.Left = pnlTaxpayer.Left + pnlTaxpayer.Width;
				pnlSpouse.Visible = true;
			}
			else
			{
				lblSLI.Width = pnlSLI.Width - lblSLI.Left - pnlTaxpayer.Width;
				pnlTaxpayer.Left = lblSLI.Left + lblSLI.Width;
				pnlSpouse.Visible = false;
			}
		}

		private void txtTSLI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{			
			string key = e.KeyChar.ToString();
			// Only digits, the decimal point and backspace get through.
			if (!Logic.Constants.VALID_NUMBER.Contains(key))
			{
				e.Handled = true;
			}
		}

		private void txtSSLI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{			
			string key = e.KeyChar.ToString();
			if (!Logic.Constants.VALID_NUMBER.Contains(key))
			{
				e.Handled = true;
			}
		}

		private void txtTSLI_Validating(object sender, CancelEventArgs e)
		{
			validateNumber((TextBox)sender);
		}

		private void txtSSLI_Validating(object sender, CancelEventArgs e)
		{
			validateNumber((TextBox)sender);
		}

		private void txtTSLI_Enter(object sender, EventArgs e)
		{
			selectAllTextOnFocus(sender);
		}

	}
}
#pragma warning restore 1591
