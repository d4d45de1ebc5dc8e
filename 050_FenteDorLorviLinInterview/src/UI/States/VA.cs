/*
 * Shows one group of questions, a locality code and whether to e-file, and copies them to and from
 * a VALogic object through the Data property. Reading Data builds a fresh object from what the
 * controls hold. Writing Data pushes an object's values back into the controls. The Load handler
 * rewrites the locality prompt so that it carries the configured year.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	/// <summary>
	/// Summary description for VA.
	/// </summary>
	public class VA : TitleInterviewPanel
	{
		#region Constants

		/// <summary>
		/// Also assigned as the control's Name in InitializeComponent, so the screen is identified
		/// by this key.
		/// </summary>
		public const string SCREEN_KEY = "VA";

        #endregion

        #region Members

        private Logic.States.VALogic data;

		private System.ComponentModel.IContainer components;
        private GroupBox group0VAIPQuestions;
        private RadioButton rdoBtnEfile_No;
        private RadioButton rdoBtnEfile_Yes;
        private Label lblEfileReturn;
        private TextBox txtCountyCode;
        private Label lblCountyCode;
        #endregion

        #region Constructors
        public VA()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// XMLBean (empty) object used for each state (bind with form)
		/// </summary>
		public override XMLBean Data 
		{
			get 
			{
				// Each read creates a new object and overwrites the field, so nothing from an
				// earlier setter call survives except what the controls still show.
				data = new Logic.States.VALogic();

				data.CountyCode = txtCountyCode.Text;

				// Only a checked Yes gives true, so a form with neither button checked reads as
				// false.
				data.Efile = rdoBtnEfile_Yes.Checked;

				return data;
			}
			set 
			{
				// A value of any other XMLBean type makes this cast throw InvalidCastException.
				data = (FenteDor.LorviLin.Interview.Logic.States.VALogic) value;

				txtCountyCode.Text = data.CountyCode;
				rdoBtnEfile_Yes.Checked = data.Efile;
				// Both buttons are set from the flag, so after loading exactly one of the pair is
				// checked.
				rdoBtnEfile_No.Checked = !data.Efile;
			}
		}

		#endregion

		#region Events

        /// <summary>
        /// Method for VA_Load Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void VA_Load(object sender, System.EventArgs e)
		{
            string label = "Enter the locality code for your residence as of January 1, {0}.";
            // The {0} slot receives the FourDigitYear setting, so the year shown follows
            // configuration rather than the clock; this replaces the label text given in
            // InitializeComponent.
            lblCountyCode.Text = string.Format(label, Properties.Settings.Default.FourDigitYear);
        }
        #endregion

        #region Disposal

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.group0VAIPQuestions = new System.Windows.Forms.GroupBox();
            this.rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
            this.rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            this.lblEfileReturn = new System.Windows.Forms.Label();
            this.txtCountyCode = new System.Windows.Forms.TextBox();
            this.lblCountyCode = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.group0VAIPQuestions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(158, 18);
            this.lblTitle.Text = "Virginia State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 222);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.group0VAIPQuestions);
            this.dataPanel.Size = new System.Drawing.Size(481, 197);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.group0VAIPQuestions, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 222);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(487, 203);
            // 
            // group0VAIPQuestions
            // 
            this.group0VAIPQuestions.Controls.Add(this.rdoBtnEfile_No);
            this.group0VAIPQuestions.Controls.Add(this.rdoBtnEfile_Yes);
            this.group0VAIPQuestions.Controls.Add(this.lblEfileReturn);
            this.group0VAIPQuestions.Controls.Add(this.txtCountyCode);
            this.group0VAIPQuestions.Controls.Add(this.lblCountyCode);
            this.group0VAIPQuestions.Location = new System.Drawing.Point(27, 37);
            this.group0VAIPQuestions.Name = "group0VAIPQuestions";
            this.group0VAIPQuestions.Size = new System.Drawing.Size(423, 128);
            this.group0VAIPQuestions.TabIndex = 0;
            this.group0VAIPQuestions.TabStop = false;
            // 
            // rdoBtnEfile_No
            // 
            this.rdoBtnEfile_No.AutoSize = true;
            this.rdoBtnEfile_No.Location = new System.Drawing.Point(358, 90);
            this.rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            this.rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnEfile_No.TabIndex = 2;
            this.rdoBtnEfile_No.TabStop = true;
            this.rdoBtnEfile_No.Text = "No";
            this.rdoBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // rdoBtnEfile_Yes
            // 
            this.rdoBtnEfile_Yes.AutoSize = true;
            this.rdoBtnEfile_Yes.Location = new System.Drawing.Point(302, 90);
            this.rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
            this.rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnEfile_Yes.TabIndex = 1;
            this.rdoBtnEfile_Yes.TabStop = true;
            this.rdoBtnEfile_Yes.Text = "Yes";
            this.rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // lblEfileReturn
            // 
            this.lblEfileReturn.AutoSize = true;
            this.lblEfileReturn.Location = new System.Drawing.Point(10, 92);
            this.lblEfileReturn.Name = "lblEfileReturn";
            this.lblEfileReturn.Size = new System.Drawing.Size(286, 17);
            this.lblEfileReturn.TabIndex = 13;
            this.lblEfileReturn.Text = "Do you want to electronically file this return?";
            // 
            // txtCountyCode
            // 
            this.txtCountyCode.Location = new System.Drawing.Point(358, 42);
            this.txtCountyCode.MaxLength = 3;
            this.txtCountyCode.Name = "txtCountyCode";
            this.txtCountyCode.Size = new System.Drawing.Size(42, 23);
            this.txtCountyCode.TabIndex = 0;
            // 
            // lblCountyCode
            // 
            this.lblCountyCode.Location = new System.Drawing.Point(10, 34);
            this.lblCountyCode.Name = "lblCountyCode";
            this.lblCountyCode.Size = new System.Drawing.Size(270, 40);
            this.lblCountyCode.TabIndex = 0;
            this.lblCountyCode.Text = "test text";
            // 
            // VA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = VA.SCREEN_KEY;
            this.Size = new System.Drawing.Size(513, 255);
            this.Title = "Virginia State Interview:";
            this.Load += new System.EventHandler(this.VA_Load);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.group0VAIPQuestions.ResumeLayout(false);
            this.group0VAIPQuestions.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
