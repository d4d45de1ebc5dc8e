using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	/// <summary>
	/// UC for New Mexico State Interview form.
	/// </summary>
	public partial class NM: TitleInterviewPanel
	{
		/// <summary>
		/// Also assigned as the control's Name in InitializeComponent.
		/// </summary>
		public const string SCREEN_KEY = "NM";

		/// <summary>
		/// <see cref="NMLogic"/>
		/// </summary>
		private NMLogic data;

		/// <summary>
		/// Constructor for New Mexico State Interview form.
		/// </summary>
		public NM()
		{
			InitializeComponent();
		}

		/// <summary>
		/// NM implementation of Data.
		/// To be called by saving objects to load UC data.
		/// </summary>
		public override XMLBean Data
		{
			get{
				data = new NMLogic();
				// Only Yes is read, so leaving both buttons unchecked saves as false.
				data.Efile = rdoBtnEfile_Yes.Checked;
				return data;
			}
			set{
				data = (NMLogic)value;
				rdoBtnEfile_Yes.Checked = data.Efile;
				// No is set too, so a false value shows as No rather than both unchecked.
				rdoBtnEfile_No.Checked = !data.Efile;
			}
		}
	}
}
