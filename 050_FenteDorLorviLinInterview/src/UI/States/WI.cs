/*
 * Collects Wisconsin residence details, a city/village/town choice with its name, county, school
 * district number, rent and property-tax amounts, and an e-file answer. It maps them to and from a
 * WILogic object through Data. The getter packs the three locality buttons into a numeric CVOrT
 * code, and the setter unpacks that code back into the buttons. Because the e-file buttons sit in
 * their own panel, their group is separate from the locality buttons in the group box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
	/// <summary>
	/// Summary description for WI.
	/// </summary>
	public class WI : TitleInterviewPanel
	{
		#region Constants

		public const string SCREEN_KEY = "WI";

        #endregion

        #region Members

        private Logic.States.WILogic data;

		private System.ComponentModel.IContainer components;

        private GroupBox group0WIIPQuestions;
        /// <summary>
        /// Holds only the e-file Yes/No buttons, so checking one of them never clears the
        /// City/Village/Town selection in the surrounding group box.
        /// </summary>
        private Panel panel1;
        private RadioButton rdoBtnEfile_Yes;
        private RadioButton rdoBtnEfile_No;
        private Label lblEfileReturn;
        private TextBox txtCountyCode;
        /// <summary>
        /// Despite its name, this label shows the heat-included rent prompt beside
        /// mskdRentPaidIncluded; label6 is the caption for txtCountyCode.
        /// </summary>
        private Label lblCountyCode;
        private Label label2;
        private Label label7;
        private Label label6;
        private TextBox txtSchoolNumber;
        /// <summary>
        /// The three amount boxes use a mask of ten '0' positions, which accept digits only.
        /// </summary>
        private MaskedTextBox mskdRentPaidIncluded;
        private MaskedTextBox mskdRentPaidNotIncluded;
        private Label label8;
        private MaskedTextBox mskdPropertyTaxesPaid;
        private Label label9;
        private RadioButton rdbTown;
        private RadioButton rdbVillage;
        private RadioButton rdbCity;
        private TextBox txtCityVillageOrTown;
        #endregion

        #region Constructors
        public WI()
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
				// Built fresh on every read, replacing the field, so the result depends only on
				// the current control state.
				data = new Logic.States.WILogic();

                data.CountyCode = txtCountyCode.Text;

                data.CityVillageOrTown = txtCityVillageOrTown.Text;

                // Yes alone gives true; with neither button checked the answer reads as false.
                data.Efile = rdoBtnEfile_Yes.Checked;

                // Amounts are passed through as the masked boxes' text and are not parsed into
                // numbers here.
                data.PropertyTaxesPaid = mskdPropertyTaxesPaid.Text;

                data.RentPaidIncluded = mskdRentPaidIncluded.Text;

                data.RentPaidNotIncluded = mskdRentPaidNotIncluded.Text;

                data.SchoolNumber = txtSchoolNumber.Text;

                // Codes are City 1, Village 2, Town 3. If no button is checked, CVOrT is not
                // assigned and keeps whatever a new WILogic starts with.
                if (rdbCity.Checked)
                {
                    data.CVOrT = 1;
                }
                else if (rdbTown.Checked)
                {
                    data.CVOrT = 3;
                }
                else if (rdbVillage.Checked)
                {
                    data.CVOrT = 2;
                }

                return data;
			}
			set 
			{
				// A value of any other XMLBean type makes this cast throw InvalidCastException.
				data = (FenteDor.LorviLin.Interview.Logic.States.WILogic) value;

                txtCountyCode.Text = data.CountyCode;

                txtCityVillageOrTown.Text = data.CityVillageOrTown;

                rdoBtnEfile_Yes.Checked = data.Efile;

                // Both e-file buttons are set explicitly, so exactly one of them is checked after
                // loading.
                rdoBtnEfile_No.Checked = !data.Efile;

                mskdPropertyTaxesPaid.Text = data.PropertyTaxesPaid;

                mskdRentPaidIncluded.Text = data.RentPaidIncluded;

                mskdRentPaidNotIncluded.Text = data.RentPaidNotIncluded;

                txtSchoolNumber.Text = data.SchoolNumber;

                // Any other code leaves all three buttons unchecked.
                rdbCity.Checked = false;
                rdbTown.Checked = false;
                rdbVillage.Checked = false;

                // The three checks are independent, so a code of 2 fails the first two tests and
                // checks only Village; this matches the getter's 1/2/3 mapping.
                if (data.CVOrT == 1)
                {
                    rdbCity.Checked = true;
                }

                if (data.CVOrT == 3)
                {
                    rdbTown.Checked = true;
                }

                if (data.CVOrT == 2)
                {
                    rdbVillage.Checked = true;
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
            this.group0WIIPQuestions = new System.Windows.Forms.GroupBox();
            this.txtCityVillageOrTown = new System.Windows.Forms.TextBox();
            this.rdbTown = new System.Windows.Forms.RadioButton();
            this.rdbVillage = new System.Windows.Forms.RadioButton();
            this.rdbCity = new System.Windows.Forms.RadioButton();
            this.mskdPropertyTaxesPaid = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.mskdRentPaidNotIncluded = new System.Windows.Forms.MaskedTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.mskdRentPaidIncluded = new System.Windows.Forms.MaskedTextBox();
            this.txtSchoolNumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            this.rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
            this.lblEfileReturn = new System.Windows.Forms.Label();
            this.txtCountyCode = new System.Windows.Forms.TextBox();
            this.lblCountyCode = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.group0WIIPQuestions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(181, 18);
            this.lblTitle.Text = "Wisconsin State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 409);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.group0WIIPQuestions);
            this.dataPanel.Size = new System.Drawing.Size(521, 384);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.group0WIIPQuestions, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 409);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(527, 390);
            // 
            // group0WIIPQuestions
            // 
            this.group0WIIPQuestions.Controls.Add(this.txtCityVillageOrTown);
            this.group0WIIPQuestions.Controls.Add(this.rdbTown);
            this.group0WIIPQuestions.Controls.Add(this.rdbVillage);
            this.group0WIIPQuestions.Controls.Add(this.rdbCity);
            this.group0WIIPQuestions.Controls.Add(this.mskdPropertyTaxesPaid);
            this.group0WIIPQuestions.Controls.Add(this.label9);
            this.group0WIIPQuestions.Controls.Add(this.mskdRentPaidNotIncluded);
            this.group0WIIPQuestions.Controls.Add(this.label8);
            this.group0WIIPQuestions.Controls.Add(this.mskdRentPaidIncluded);
            this.group0WIIPQuestions.Controls.Add(this.txtSchoolNumber);
            this.group0WIIPQuestions.Controls.Add(this.label7);
            this.group0WIIPQuestions.Controls.Add(this.label6);
            this.group0WIIPQuestions.Controls.Add(this.label2);
            this.group0WIIPQuestions.Controls.Add(this.panel1);
            this.group0WIIPQuestions.Controls.Add(this.lblEfileReturn);
            this.group0WIIPQuestions.Controls.Add(this.txtCountyCode);
            this.group0WIIPQuestions.Controls.Add(this.lblCountyCode);
            this.group0WIIPQuestions.Location = new System.Drawing.Point(16, 37);
            this.group0WIIPQuestions.Name = "group0WIIPQuestions";
            this.group0WIIPQuestions.Size = new System.Drawing.Size(485, 324);
            this.group0WIIPQuestions.TabIndex = 0;
            this.group0WIIPQuestions.TabStop = false;
            // 
            // txtCityVillageOrTown
            // 
            this.txtCityVillageOrTown.Location = new System.Drawing.Point(263, 61);
            this.txtCityVillageOrTown.MaxLength = 20;
            this.txtCityVillageOrTown.Name = "txtCityVillageOrTown";
            this.txtCityVillageOrTown.Size = new System.Drawing.Size(198, 23);
            this.txtCityVillageOrTown.TabIndex = 3;
            // 
            // rdbTown
            // 
            this.rdbTown.AutoSize = true;
            this.rdbTown.Location = new System.Drawing.Point(177, 62);
            this.rdbTown.Name = "rdbTown";
            this.rdbTown.Size = new System.Drawing.Size(80, 21);
            this.rdbTown.TabIndex = 2;
            this.rdbTown.TabStop = true;
            this.rdbTown.Text = "Town of:";
            this.rdbTown.UseVisualStyleBackColor = true;
            // 
            // rdbVillage
            // 
            this.rdbVillage.AutoSize = true;
            this.rdbVillage.Location = new System.Drawing.Point(87, 62);
            this.rdbVillage.Name = "rdbVillage";
            this.rdbVillage.Size = new System.Drawing.Size(88, 21);
            this.rdbVillage.TabIndex = 1;
            this.rdbVillage.TabStop = true;
            this.rdbVillage.Text = "Village of:";
            this.rdbVillage.UseVisualStyleBackColor = true;
            // 
            // rdbCity
            // 
            this.rdbCity.AutoSize = true;
            this.rdbCity.Location = new System.Drawing.Point(13, 62);
            this.rdbCity.Name = "rdbCity";
            this.rdbCity.Size = new System.Drawing.Size(69, 21);
            this.rdbCity.TabIndex = 0;
            this.rdbCity.TabStop = true;
            this.rdbCity.Text = "City of:";
            this.rdbCity.UseVisualStyleBackColor = true;
            // 
            // mskdPropertyTaxesPaid
            // 
            this.mskdPropertyTaxesPaid.Location = new System.Drawing.Point(374, 220);
            this.mskdPropertyTaxesPaid.Mask = "0000000000";
            this.mskdPropertyTaxesPaid.Name = "mskdPropertyTaxesPaid";
            this.mskdPropertyTaxesPaid.Size = new System.Drawing.Size(87, 23);
            this.mskdPropertyTaxesPaid.TabIndex = 8;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 209);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(358, 40);
            this.label9.TabIndex = 37;
            this.label9.Text = "Enter any property taxes paid on your home during the tax year.";
            // 
            // mskdRentPaidNotIncluded
            // 
            this.mskdRentPaidNotIncluded.Location = new System.Drawing.Point(374, 174);
            this.mskdRentPaidNotIncluded.Mask = "0000000000";
            this.mskdRentPaidNotIncluded.Name = "mskdRentPaidNotIncluded";
            this.mskdRentPaidNotIncluded.Size = new System.Drawing.Size(87, 23);
            this.mskdRentPaidNotIncluded.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 163);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(358, 40);
            this.label8.TabIndex = 35;
            this.label8.Text = "Enter any rent paid during the tax year if heat was not included in the rent.";
            // 
            // mskdRentPaidIncluded
            // 
            this.mskdRentPaidIncluded.Location = new System.Drawing.Point(374, 133);
            this.mskdRentPaidIncluded.Mask = "0000000000";
            this.mskdRentPaidIncluded.Name = "mskdRentPaidIncluded";
            this.mskdRentPaidIncluded.Size = new System.Drawing.Size(87, 23);
            this.mskdRentPaidIncluded.TabIndex = 6;
            // 
            // txtSchoolNumber
            // 
            this.txtSchoolNumber.Location = new System.Drawing.Point(419, 87);
            this.txtSchoolNumber.MaxLength = 4;
            this.txtSchoolNumber.Name = "txtSchoolNumber";
            this.txtSchoolNumber.Size = new System.Drawing.Size(42, 23);
            this.txtSchoolNumber.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(261, 90);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(152, 17);
            this.label7.TabIndex = 26;
            this.label7.Text = "School district number:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 90);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 17);
            this.label6.TabIndex = 25;
            this.label6.Text = "County of:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(469, 38);
            this.label2.TabIndex = 21;
            this.label2.Text = "Check the proper box and fill in the name of the city, village, or town, and coun" +
    "ty and school district in which you lived at the end of the tax year.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoBtnEfile_Yes);
            this.panel1.Controls.Add(this.rdoBtnEfile_No);
            this.panel1.Location = new System.Drawing.Point(349, 260);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(112, 30);
            this.panel1.TabIndex = 9;
            // 
            // rdoBtnEfile_Yes
            // 
            this.rdoBtnEfile_Yes.AutoSize = true;
            this.rdoBtnEfile_Yes.Location = new System.Drawing.Point(3, 3);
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
            this.rdoBtnEfile_No.Location = new System.Drawing.Point(59, 3);
            this.rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            this.rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnEfile_No.TabIndex = 1;
            this.rdoBtnEfile_No.TabStop = true;
            this.rdoBtnEfile_No.Text = "No";
            this.rdoBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // lblEfileReturn
            // 
            this.lblEfileReturn.AutoSize = true;
            this.lblEfileReturn.Location = new System.Drawing.Point(10, 265);
            this.lblEfileReturn.Name = "lblEfileReturn";
            this.lblEfileReturn.Size = new System.Drawing.Size(286, 17);
            this.lblEfileReturn.TabIndex = 13;
            this.lblEfileReturn.Text = "Do you want to electronically file this return?";
            // 
            // txtCountyCode
            // 
            this.txtCountyCode.Location = new System.Drawing.Point(87, 87);
            this.txtCountyCode.MaxLength = 20;
            this.txtCountyCode.Name = "txtCountyCode";
            this.txtCountyCode.Size = new System.Drawing.Size(157, 23);
            this.txtCountyCode.TabIndex = 4;
            // 
            // lblCountyCode
            // 
            this.lblCountyCode.Location = new System.Drawing.Point(8, 117);
            this.lblCountyCode.Name = "lblCountyCode";
            this.lblCountyCode.Size = new System.Drawing.Size(360, 40);
            this.lblCountyCode.TabIndex = 0;
            this.lblCountyCode.Text = "Enter any rent paid during the tax year if heat was included in the rent.";
            // 
            // WI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = WI.SCREEN_KEY;
            this.Size = new System.Drawing.Size(561, 442);
            this.Title = "Wisconsin State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.group0WIIPQuestions.ResumeLayout(false);
            this.group0WIIPQuestions.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
