/*
 * Maryland state screen of the interview: reading Data gathers a county string and a yes/no
 * electronic-filing choice into a new MDLogic, and assigning Data copies an MDLogic back into
 * those controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	public class MD : TitleInterviewPanel
	{
		public const string SCREEN_KEY = "MD";
		private MDLogic data;
		private System.Windows.Forms.GroupBox group0MSIPQuestions;
		private System.Windows.Forms.RadioButton rdoBtnEfile_No;
		private System.Windows.Forms.RadioButton rdoBtnEfile_Yes;
		private System.Windows.Forms.Label lblEfileReturn;
		private System.Windows.Forms.Label lblCountyCode;
		private System.Windows.Forms.MaskedTextBox mskCounty;
		private System.Windows.Forms.Panel panel5;

		private System.ComponentModel.IContainer components = null;

		public MD()
		{
			InitializeComponent();
		}

		public override XMLBean Data
		{
			get
			{
				data  = new MDLogic ();
				// The masked box's Text is taken as is; no Mask is assigned in
				// InitializeComponent, so the county format described on screen is not enforced in
				// this class.
				data.County 	= mskCounty.Text;
				// Only Yes is read: with neither button checked, Efile is false.
				data.Efile = rdoBtnEfile_Yes.Checked;
				return data;
			}

			set
			{
				// Any value that is not an MDLogic throws InvalidCastException; setting both
				// buttons leaves exactly one checked, matching Efile.
				data = (MDLogic)value;
				mskCounty.Text 				= data.County;
				rdoBtnEfile_Yes.Checked 	= data.Efile;
				rdoBtnEfile_No.Checked      = !data.Efile;
			}
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.group0MSIPQuestions = new System.Windows.Forms.GroupBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
			this.rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
			this.mskCounty = new System.Windows.Forms.MaskedTextBox();
			this.lblEfileReturn = new System.Windows.Forms.Label();
			this.lblCountyCode = new System.Windows.Forms.Label();
			this.dataPanel.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.group0MSIPQuestions.SuspendLayout();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Size = new System.Drawing.Size(171, 18);
			this.lblTitle.Text = "Maryland State Interview:";
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(96, 254);
			// 
			// dataPanel
			// 
			this.dataPanel.AutoSize = false;
			this.dataPanel.Controls.Add(this.group0MSIPQuestions);
			this.dataPanel.Size = new System.Drawing.Size(570, 229);
			this.dataPanel.Controls.SetChildIndex(this.group0MSIPQuestions, 0);
			this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(15, 254);
			// 
			// panelContents
			// 
			this.panelContents.AutoSize = false;
			this.panelContents.Size = new System.Drawing.Size(576, 235);
			// 
			// group0MSIPQuestions
			// 
			this.group0MSIPQuestions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.group0MSIPQuestions.Controls.Add(this.panel5);
			this.group0MSIPQuestions.Controls.Add(this.mskCounty);
			this.group0MSIPQuestions.Controls.Add(this.lblEfileReturn);
			this.group0MSIPQuestions.Controls.Add(this.lblCountyCode);
			this.group0MSIPQuestions.Location = new System.Drawing.Point(14, 37);
			this.group0MSIPQuestions.Name = "group0MSIPQuestions";
			this.group0MSIPQuestions.Size = new System.Drawing.Size(541, 175);
			this.group0MSIPQuestions.TabIndex = 0;
			this.group0MSIPQuestions.TabStop = false;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.rdoBtnEfile_Yes);
			this.panel5.Controls.Add(this.rdoBtnEfile_No);
			this.panel5.Location = new System.Drawing.Point(419, 113);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(107, 35);
			this.panel5.TabIndex = 5;
			// 
			// rdoBtnEfile_Yes
			// 
			this.rdoBtnEfile_Yes.AutoSize = true;
			this.rdoBtnEfile_Yes.Location = new System.Drawing.Point(3, 6);
			this.rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
			this.rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
			this.rdoBtnEfile_Yes.TabIndex = 0;
			this.rdoBtnEfile_Yes.TabStop = true;
			this.rdoBtnEfile_Yes.Text = "Yes";
			this.rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
			// 
			// rdoBtnEfile_No
			// 
			this.rdoBtnEfile_No.AutoSize = true;
			this.rdoBtnEfile_No.Location = new System.Drawing.Point(59, 6);
			this.rdoBtnEfile_No.Name = "rdoBtnEfile_No";
			this.rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
			this.rdoBtnEfile_No.TabIndex = 1;
			this.rdoBtnEfile_No.TabStop = true;
			this.rdoBtnEfile_No.Text = "No";
			this.rdoBtnEfile_No.UseVisualStyleBackColor = true;
			// 
			// mskCounty
			// 
			this.mskCounty.Location = new System.Drawing.Point(419, 66);
			this.mskCounty.Name = "mskCounty";
			this.mskCounty.Size = new System.Drawing.Size(107, 23);
			this.mskCounty.TabIndex = 0;
			// 
			// lblEfileReturn
			// 
			this.lblEfileReturn.AutoSize = true;
			this.lblEfileReturn.Location = new System.Drawing.Point(19, 119);
			this.lblEfileReturn.Name = "lblEfileReturn";
			this.lblEfileReturn.Size = new System.Drawing.Size(286, 17);
			this.lblEfileReturn.TabIndex = 13;
			this.lblEfileReturn.Text = "Do you want to electronically file this return?";
			// 
			// lblCountyCode
			// 
			this.lblCountyCode.Location = new System.Drawing.Point(19, 21);
			this.lblCountyCode.Name = "lblCountyCode";
			this.lblCountyCode.Size = new System.Drawing.Size(394, 75);
			this.lblCountyCode.TabIndex = 0;
			this.lblCountyCode.Text = "Enter your county of residence on the last day of the year.  The correct format i" +
    "s the four letter Maryland county abbreviation, one space, then the name of city" +
    ", town or taxing area.";
			// 
			// MD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = SCREEN_KEY;
			this.Size = new System.Drawing.Size(602, 287);
			this.Title = "Maryland State Interview:";
			this.dataPanel.ResumeLayout(false);
			this.dataPanel.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.group0MSIPQuestions.ResumeLayout(false);
			this.group0MSIPQuestions.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
