using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	/// <summary>
	/// UC for Nebraska State Interview form.
	/// </summary>
	public partial class NE: TitleInterviewPanel
	{
		/// <summary>
		/// Also assigned as the control's Name in InitializeComponent.
		/// </summary>
		public const string SCREEN_KEY = "NE";

		/// <summary>
		/// <see cref="NELogic"/>
		/// </summary>
		private NELogic data;

		/// <summary>
		/// Constructor for Nebraska State Interview form.
		/// </summary>
		public NE()
		{
			InitializeComponent();
		}

		/// <summary>
		/// NE implementation of Data.
		/// To be called by saving objects to load UC data.
		/// </summary>
		public override XMLBean Data
		{
			get{
				// Every read builds a fresh NELogic from the controls and replaces the held one.
				data = new NELogic();
				data.HighSchool = txtHighSchool.Text;
				data.MilitaryDuty = chkMilitaryDuty.Checked;
				// Only Yes is read, so leaving both buttons unchecked saves as false.
				data.Efile = rdoBtnEfile_Yes.Checked;
				return data;
			}
			set{
				data = (NELogic)value;
				txtHighSchool.Text = data.HighSchool;
				chkMilitaryDuty.Checked = data.MilitaryDuty;
				rdoBtnEfile_Yes.Checked = data.Efile;
				// No is set explicitly so a false value shows as No, not as two unchecked buttons.
				rdoBtnEfile_No.Checked = !data.Efile;
			}
		}
	}
}
