/*
 * Maine state screen of the interview: it asks whether the filer did commercial farming or
 * fishing, using a check box, and whether to file electronically, using a Yes/No radio pair. Each
 * read of the Data getter stores both answers in a new MELogic. The setter writes an MELogic's two
 * flags back into the controls. The check box and the radio pair sit in separate panels, so the
 * radio buttons form a group only with each other.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	public class ME : TitleInterviewPanel 
	{
		public const string SCREEN_KEY = "ME";
		/// <summary>
		/// Holds the MELogic last built by the getter or passed to the setter; each read of Data
		/// replaces it.
		/// </summary>
		private MELogic data;

		private System.Windows.Forms.CheckBox chkBxFarmOrFish;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lbElectFileReturn;
		private System.Windows.Forms.RadioButton rbElectFileReturnYes;
		private System.Windows.Forms.RadioButton rbElectFileReturnNo;
		private System.ComponentModel.IContainer components = null;

		public ME()
		{
			InitializeComponent();
		}
		#region Added Logic
		public override XMLBean Data
		{
			get
			{
				data = new MELogic();
			    // Checked maps straight to the flag, so an unchecked box gives false.
			    data.FarmingOrFishing = chkBxFarmOrFish.Checked;
				// Only Yes is read; if neither button is checked the result is false, the same as
				// No.
				data.ElectronicallyFileReturn = rbElectFileReturnYes.Checked;
				return data;
			}
			set
			{
				// The value must be an MELogic: any other type throws InvalidCastException, and
				// null throws when FarmingOrFishing is read.
				data = (MELogic)value;
				// Has the same effect as assigning the flag directly; either branch leaves the box
				// definitely checked or unchecked.
				if (data.FarmingOrFishing)
					chkBxFarmOrFish.Checked = true;
				else
					chkBxFarmOrFish.Checked = false;

				// Each branch sets one button to true. Because both buttons share panel2, checking
				// one automatically unchecks the other, so the pair always ends with the choice
				// that matches the flag.
				if (data.ElectronicallyFileReturn)
					rbElectFileReturnYes.Checked = true;
				else
					rbElectFileReturnNo.Checked = true;
			}
		}
		#endregion
		

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Called once from the constructor: builds the two panels and their controls and resizes
		/// the inherited title, buttons and panels.
		/// </summary>
		private void InitializeComponent ()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkBxFarmOrFish = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbElectFileReturnNo = new System.Windows.Forms.RadioButton();
			this.rbElectFileReturnYes = new System.Windows.Forms.RadioButton();
			this.lbElectFileReturn = new System.Windows.Forms.Label();
			this.dataPanel.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			// Layout stays suspended on each changed container until the matching ResumeLayout
			// calls at the end, so the assignments in between do not each cause a relayout.
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(17, 16);
			this.lblTitle.Size = new System.Drawing.Size(151, 18);
			this.lblTitle.Text = "Maine State Interview:";
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(96, 191);
			// 
			// dataPanel
			// 
			this.dataPanel.AutoSize = false;
			this.dataPanel.Controls.Add(this.panel2);
			this.dataPanel.Controls.Add(this.panel1);
			this.dataPanel.Size = new System.Drawing.Size(466, 167);
			this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
			this.dataPanel.Controls.SetChildIndex(this.panel1, 0);
			// Each SetChildIndex to 0 brings that control to the front, so after these three calls
			// panel2 is frontmost, then panel1, then lblTitle.
			this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(15, 191);
			// 
			// panelContents
			// 
			this.panelContents.AutoSize = false;
			this.panelContents.Size = new System.Drawing.Size(471, 172);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.chkBxFarmOrFish);
			this.panel1.Location = new System.Drawing.Point(29, 37);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(410, 54);
			// panel1 (TabIndex 0) comes before panel2 (TabIndex 1), so focus reaches the check box
			// before the radio buttons.
			this.panel1.TabIndex = 0;
			// 
			// chkBxFarmOrFish
			// 
			this.chkBxFarmOrFish.Location = new System.Drawing.Point(6, 3);
			this.chkBxFarmOrFish.Name = "chkBxFarmOrFish";
			// AutoSize is left off and the box is 330 by 48, which gives the long question room to
			// wrap over more than one line.
			this.chkBxFarmOrFish.Size = new System.Drawing.Size(330, 48);
			this.chkBxFarmOrFish.TabIndex = 0;
			this.chkBxFarmOrFish.Text = "Check here if you were engaged in commercial farming or fishing during the tax ye" +
    "ar.";
			this.chkBxFarmOrFish.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rbElectFileReturnNo);
			// The radio buttons are the only buttons in panel2, so they form their own exclusive
			// group, apart from the check box in panel1.
			this.panel2.Controls.Add(this.rbElectFileReturnYes);
			this.panel2.Controls.Add(this.lbElectFileReturn);
			this.panel2.Location = new System.Drawing.Point(29, 97);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(410, 50);
			this.panel2.TabIndex = 1;
			// 
			// rbElectFileReturnNo
			// 
			this.rbElectFileReturnNo.AutoSize = true;
			this.rbElectFileReturnNo.Location = new System.Drawing.Point(357, 13);
			this.rbElectFileReturnNo.Name = "rbElectFileReturnNo";
			this.rbElectFileReturnNo.Size = new System.Drawing.Size(44, 21);
			this.rbElectFileReturnNo.TabIndex = 1;
			this.rbElectFileReturnNo.TabStop = true;
			this.rbElectFileReturnNo.Text = "No";
			this.rbElectFileReturnNo.UseVisualStyleBackColor = true;
			// 
			// rbElectFileReturnYes
			// 
			this.rbElectFileReturnYes.AutoSize = true;
			this.rbElectFileReturnYes.Location = new System.Drawing.Point(301, 13);
			this.rbElectFileReturnYes.Name = "rbElectFileReturnYes";
			this.rbElectFileReturnYes.Size = new System.Drawing.Size(50, 21);
			// Although No is added to panel2 first, TabIndex puts Yes (0) before No (1) in the tab
			// order.
			this.rbElectFileReturnYes.TabIndex = 0;
			this.rbElectFileReturnYes.TabStop = true;
			this.rbElectFileReturnYes.Text = "Yes";
			this.rbElectFileReturnYes.UseVisualStyleBackColor = true;
			// 
			// lbElectFileReturn
			// 
			this.lbElectFileReturn.Location = new System.Drawing.Point(3, 15);
			this.lbElectFileReturn.Name = "lbElectFileReturn";
			this.lbElectFileReturn.Size = new System.Drawing.Size(292, 25);
			this.lbElectFileReturn.TabIndex = 0;
			this.lbElectFileReturn.Text = "Do you want to electronically file this return?";
			// 
			// ME
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			// Ties the control's Name to SCREEN_KEY, giving the value ME.
			this.Name = SCREEN_KEY;
			this.Size = new System.Drawing.Size(503, 224);
			this.Title = "Maine State Interview:";
			this.dataPanel.ResumeLayout(false);
			this.dataPanel.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
