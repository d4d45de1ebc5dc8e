/*
 * Massachusetts state screen of the interview: it shows a rent-paid amount box and a yes/no
 * electronic-filing choice, and moves those values to and from an MALogic object through the Data
 * property. Reading Data builds a fresh MALogic from the current control state. Assigning Data
 * copies an MALogic's values back into the controls, so the two directions are meant to
 * round-trip. SetValidationInfo adds currency validation to the rent box, matching it by the
 * control name set in InitializeComponent. The constructor has to run InitializeComponent first,
 * because Data and validation both use controls that it creates.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	public class MA : TitleInterviewPanel 
	{
		/// <summary>
		/// Also assigned as this control's Name in InitializeComponent, so the screen's name and
		/// its key are the same string, "MA".
		/// </summary>
		public const string SCREEN_KEY = "MA";
		/// <summary>
		/// Holds the most recent MALogic built by the Data getter or passed to its setter; each
		/// read of Data replaces it with a new object.
		/// </summary>
		private MALogic data;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdbEFile_No;
		private System.Windows.Forms.RadioButton rdbEFile_Yes;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtRentPaid;
		
		/// <summary>
		/// Disposed in Dispose only when non-null; InitializeComponent never assigns it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MA()
		{
			// Creates the controls that Data and SetValidationInfo read and write; before this
			// call those fields are null.
			InitializeComponent();
		}

		#region Added Logic
		public override XMLBean Data
		{
			get
			{
				// A new object is made on every read, so a caller keeping an earlier result holds
				// a snapshot that later edits on screen do not change.
				data = new MALogic();
				// Only the Yes button is read: if neither button is checked, EFile comes out
				// false, the same as choosing No.
				data.EFile = rdbEFile_Yes.Checked;
				// The text is passed on unparsed, so an empty box gives an empty string; any
				// format check comes from the validation set up in SetValidationInfo, not from
				// here.
				data.RentPaid = txtRentPaid.Text;
				return data;
			}
			set
			{
				// The value must be an MALogic: any other type throws InvalidCastException, and
				// null throws once EFile is read.
				data = (MALogic)value;
				rdbEFile_Yes.Checked = data.EFile;
				// Both buttons are set explicitly, so exactly one shows as checked and it matches
				// EFile, even if both started unchecked.
				rdbEFile_No.Checked = !data.EFile;
				txtRentPaid.Text = data.RentPaid;
			}
		}
		
		#endregion

		public override void SetValidationInfo(Control c)
		{
			// Base setup runs first, so for the rent box the feature and message below are
			// assigned after whatever the base applies.
			base.SetValidationInfo(c);

			// Matches on the Name string assigned in InitializeComponent; renaming the control
			// there without changing this literal silently drops the currency check.
			if (c.Name == "txtRentPaid")
			{
				setValidation(Feature.ftCurrency);
				validationContext.errorMessage = "Amount not valid";
			}
		}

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

		private void InitializeComponent ()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtRentPaid = new System.Windows.Forms.TextBox();
			this.rdbEFile_No = new System.Windows.Forms.RadioButton();
			this.rdbEFile_Yes = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			// Layout is suspended on each container being changed and resumed at the end, so the
			// many size and position assignments do not each trigger a relayout.
			this.dataPanel.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Size = new System.Drawing.Size(212, 18);
			this.lblTitle.Text = "Massachusetts State Interview:";
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(96, 206);
			// 
			// dataPanel
			// 
			this.dataPanel.AutoSize = false;
			this.dataPanel.Controls.Add(this.groupBox1);
			this.dataPanel.Size = new System.Drawing.Size(464, 181);
			this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
			// Each SetChildIndex(…, 0) moves a control to the front of the z-order, so the later
			// call wins: groupBox1 ends at index 0, in front of lblTitle.
			this.dataPanel.Controls.SetChildIndex(this.groupBox1, 0);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(15, 206);
			// 
			// panelContents
			// 
			this.panelContents.AutoSize = false;
			this.panelContents.Size = new System.Drawing.Size(469, 187);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtRentPaid);
			this.groupBox1.Controls.Add(this.rdbEFile_No);
			// Both radio buttons have groupBox1 as their parent, which makes them mutually
			// exclusive.
			this.groupBox1.Controls.Add(this.rdbEFile_Yes);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new System.Drawing.Point(9, 37);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(438, 119);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// txtRentPaid
			// 
			this.txtRentPaid.Location = new System.Drawing.Point(312, 36);
			// Caps typed input at ten characters; for example 1234567.89 just fits.
			this.txtRentPaid.MaxLength = 10;
			this.txtRentPaid.Name = "txtRentPaid";
			this.txtRentPaid.Size = new System.Drawing.Size(100, 23);
			// Within groupBox1 the tab order follows TabIndex: Yes (1), No (2), then this box
			// (14). The rent box is therefore reached after the radio buttons, even though it sits
			// above them.
			this.txtRentPaid.TabIndex = 14;
			this.txtRentPaid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// rdbEFile_No
			// 
			this.rdbEFile_No.AutoSize = true;
			this.rdbEFile_No.Location = new System.Drawing.Point(368, 73);
			this.rdbEFile_No.Name = "rdbEFile_No";
			this.rdbEFile_No.Size = new System.Drawing.Size(44, 21);
			this.rdbEFile_No.TabIndex = 2;
			this.rdbEFile_No.TabStop = true;
			this.rdbEFile_No.Text = "No";
			this.rdbEFile_No.UseVisualStyleBackColor = true;
			// 
			// rdbEFile_Yes
			// 
			this.rdbEFile_Yes.AutoSize = true;
			this.rdbEFile_Yes.Location = new System.Drawing.Point(312, 73);
			this.rdbEFile_Yes.Name = "rdbEFile_Yes";
			this.rdbEFile_Yes.Size = new System.Drawing.Size(50, 21);
			this.rdbEFile_Yes.TabIndex = 1;
			this.rdbEFile_Yes.TabStop = true;
			this.rdbEFile_Yes.Text = "Yes";
			this.rdbEFile_Yes.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(19, 73);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(286, 17);
			this.label3.TabIndex = 13;
			this.label3.Text = "Do you want to electronically file this return?";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(19, 42);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(228, 17);
			this.label5.TabIndex = 0;
			this.label5.Text = "Enter rent paid during the tax year:";
			// 
			// MA
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = SCREEN_KEY;
			this.Size = new System.Drawing.Size(504, 239);
			this.Title = "Massachusetts State Interview:";
			this.dataPanel.ResumeLayout(false);
			this.dataPanel.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
