/*
 * Presents three Vermont questions: school district and town, state of residence, and whether to
 * e-file. It maps them to and from a VTLogic object through Data. Each question sits in its own
 * panel, so the Yes/No buttons in the third panel form a group of their own. Reading Data copies
 * the current text and selection into a new object, and writing Data fills the controls from a
 * supplied one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	/// <summary>
	/// Summary description for VT.
	/// </summary>
	public class VT: TitleInterviewPanel
	{
		#region Constants

		/// <summary>
		/// Used as the control's Name during InitializeComponent.
		/// </summary>
		public const string SCREEN_KEY = "VT";

		#endregion

		#region Members

		private Logic.States.VTLogic data;

		private System.ComponentModel.IContainer components;
        private Panel panel3;
        private Label label3;
        private Panel panel2;
        private Label label2;
        private Panel panel1;
        private Label label1;
        private RadioButton rdBtFileReturnNo;
        private RadioButton rdBtFileReturnYes;
        private TextBox txtBxSchoolDistrict;
        private TextBox txtBxStateOfResidence;
        #endregion

        #region Constructors
        public VT ()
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
				// A new object is built on every read and replaces the field, so the getter
				// reflects only what the controls currently hold.
				data = new Logic.States.VTLogic();

                data.SchoolDistrict = txtBxSchoolDistrict.Text;

                data.ResidenceState = txtBxStateOfResidence.Text;

                // If neither button is checked this stores false, the same as answering No.
                data.FileReturn = rdBtFileReturnYes.Checked;

                return data;
			}
			set 
			{
				// Passing any other XMLBean type makes this cast throw InvalidCastException.
				data = (FenteDor.LorviLin.Interview.Logic.States.VTLogic) value;

                txtBxSchoolDistrict.Text = data.SchoolDistrict;

                txtBxStateOfResidence.Text = data.ResidenceState;

                // Only one button is set here. Both share panel3, and checking a radio button
                // clears its siblings in the same container, so the other one turns off by itself.
                if (data.FileReturn)
				{
                    //Yes Radio Button
                    rdBtFileReturnYes.Checked = true;
                }
				else
				{
                    //No Radio Button
                    rdBtFileReturnNo.Checked = true;
				}
			}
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
				if(components != null) 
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtBxSchoolDistrict = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtBxStateOfResidence = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdBtFileReturnNo = new System.Windows.Forms.RadioButton();
            this.rdBtFileReturnYes = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(167, 18);
            this.lblTitle.Text = "Vermont State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 310);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.panel3);
            this.dataPanel.Controls.Add(this.panel2);
            this.dataPanel.Controls.Add(this.panel1);
            this.dataPanel.Size = new System.Drawing.Size(536, 285);
            this.dataPanel.Controls.SetChildIndex(this.panel1, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel3, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 310);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(542, 291);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtBxSchoolDistrict);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(27, 46);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(474, 98);
            this.panel1.TabIndex = 0;
            // 
            // txtBxSchoolDistrict
            // 
            this.txtBxSchoolDistrict.Location = new System.Drawing.Point(252, 62);
            this.txtBxSchoolDistrict.MaxLength = 29;
            this.txtBxSchoolDistrict.Name = "txtBxSchoolDistrict";
            this.txtBxSchoolDistrict.Size = new System.Drawing.Size(202, 23);
            this.txtBxSchoolDistrict.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(243, 75);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter the 3-character school district, one space, then the name of the city or to" +
    "wn of legal residence as of December 31 of the tax year.";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtBxStateOfResidence);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new System.Drawing.Point(27, 150);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(474, 56);
            this.panel2.TabIndex = 1;
            // 
            // txtBxStateOfResidence
            // 
            this.txtBxStateOfResidence.Location = new System.Drawing.Point(420, 22);
            this.txtBxStateOfResidence.MaxLength = 2;
            this.txtBxStateOfResidence.Name = "txtBxStateOfResidence";
            this.txtBxStateOfResidence.Size = new System.Drawing.Size(34, 23);
            this.txtBxStateOfResidence.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(362, 39);
            this.label2.TabIndex = 0;
            this.label2.Text = "Enter your state of legal residence as of December 31 of the tax year.";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdBtFileReturnNo);
            this.panel3.Controls.Add(this.rdBtFileReturnYes);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(27, 212);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(474, 52);
            this.panel3.TabIndex = 2;
            // 
            // rdBtFileReturnNo
            // 
            this.rdBtFileReturnNo.AutoSize = true;
            this.rdBtFileReturnNo.Location = new System.Drawing.Point(351, 16);
            this.rdBtFileReturnNo.Name = "rdBtFileReturnNo";
            this.rdBtFileReturnNo.Size = new System.Drawing.Size(44, 21);
            this.rdBtFileReturnNo.TabIndex = 1;
            this.rdBtFileReturnNo.TabStop = true;
            this.rdBtFileReturnNo.Text = "No";
            this.rdBtFileReturnNo.UseVisualStyleBackColor = true;
            // 
            // rdBtFileReturnYes
            // 
            this.rdBtFileReturnYes.AutoSize = true;
            this.rdBtFileReturnYes.Location = new System.Drawing.Point(295, 16);
            this.rdBtFileReturnYes.Name = "rdBtFileReturnYes";
            this.rdBtFileReturnYes.Size = new System.Drawing.Size(50, 21);
            this.rdBtFileReturnYes.TabIndex = 0;
            this.rdBtFileReturnYes.TabStop = true;
            this.rdBtFileReturnYes.Text = "Yes";
            this.rdBtFileReturnYes.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(286, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "Do you want to electronically file this return?";
            // 
            // VT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = VT.SCREEN_KEY;
            this.Size = new System.Drawing.Size(574, 343);
            this.Title = "Vermont State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
