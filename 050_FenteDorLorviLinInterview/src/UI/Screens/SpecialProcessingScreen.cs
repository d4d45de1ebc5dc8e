using System;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
	/// <summary>	
	/// A special processing interview screen for managing the logic behind Special Processing.
	/// </summary>
	public partial class SpecialProcessingScreen : TitleInterviewPanel
	{
		/// <summary>
		/// Defines the unique key associated with this interview screen.
		/// </summary>
		public const string SCREEN_KEY = "SPECIAL_PROCESSING_SCREEN";

		/// <summary>
		/// Initializes a new instance of the <see cref="SpecialProcessingScreen"/> object.
		/// </summary>
		public SpecialProcessingScreen()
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
				// A new object is built on every read, so the result reflects the buttons as they
				// stand now, not the object last passed to the setter.
				data = new Logic.SpecialProcessing(MainForm.DataDir);			
				// The buttons share one container, so at most one is checked and the order of
				// these tests does not matter. Codes 1 to 12 must match the setter's switch. With
				// none checked, the value is whatever the constructor leaves.
				if(rbCombatZone.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 12;
				if(rbDesertStorm.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 2;
				if(rbEnduringFreedom.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 11;
				if(rbFormerYugoslavia.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 4;
				if(rbHaiti.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 3;
				if(rbJointForge.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 7;
				if(rbJointGuard.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 6;
				if(rbNone.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 1;
				if(rbNorthernForge.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 10;
				if(rbNorthernWatch.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 8;
				if(rbOperationAlliedForce.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 9;
				if(rbUNOperation.Checked)
					data.IsTaxpayerEligibleForSpecialProcessing = 5;

				return data;
			}
			set
			{
				data = (Logic.SpecialProcessing)value;				
				// Code 1 and any value outside 2 to 12 select None, so an unknown code comes back
				// as 1 on the next read.
				switch(data.IsTaxpayerEligibleForSpecialProcessing)
				{
					case 12:
						rbCombatZone.Checked = true;
						break;
					case 2:
						rbDesertStorm.Checked = true;
						break;
					case 11:
						rbEnduringFreedom.Checked = true;
						break;
					case 4:
						rbFormerYugoslavia.Checked = true;
						break;
					case 3:
						rbHaiti.Checked = true;
						break;
					case 7:
						rbJointForge.Checked = true;
						break;
					case 6:
						rbJointGuard.Checked = true;
						break;
					case 10:
						rbNorthernForge.Checked = true;
						break;
					case 8:
						rbNorthernWatch.Checked = true;
						break;
					case 9:
						rbOperationAlliedForce.Checked = true;
						break;
					case 5:
						rbUNOperation.Checked = true;
						break;
					default:
						rbNone.Checked = true;
						break;
				}
			}
		}

		private void rbDesertStorm_CheckedChanged(object sender, EventArgs e)
		{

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
			// Only filing status 3 asks about the spouse as well.
			if(((Logic.FilingStatus)MainForm.FilingStatusScreen.Data).ClientFilingStatus == (int)Logic.FilingStatus.FilingStatusEnum.MFS)
				Title = "Is the taxpayer or spouse eligible for special processing?";
			else
				Title = "Is the taxpayer eligible for special processing?";
		}
	}
}
#pragma warning restore 1591
