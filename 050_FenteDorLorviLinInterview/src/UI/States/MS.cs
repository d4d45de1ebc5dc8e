/*
 * Mississippi interview screen that binds an MSLogic bean to a county code, the state and name of
 * an alimony recipient, and a yes/no choice to file electronically. Setting Data copies the bean
 * into the controls, and reading Data returns a new MSLogic built from them. InitializeComponent
 * places every control in a single group box inside the inherited data panel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public class MS : TitleInterviewPanel
    {
        #region - CONSTANTS -
        #region - PUBLIC -
        public const string SCREEN_KEY = "MS";
        #endregion
        #endregion

        #region - CLASS FIELDS -
        #region - PRIVATE -

        private MSLogic data;
        private IContainer components;
        private GroupBox group0MSIPQuestions;
        private RadioButton rdoBtnEfile_No;
        private RadioButton rdoBtnEfile_Yes;
        private Label lblEfileReturn;
        /// <summary>
        /// Shown beside the label lblSchoolDistNumber, which asks for the recipient's state; typed
        /// input is capped at two characters.
        /// </summary>
        private TextBox txtStateOfResidency;
        private Label lblSchoolDistNumber;
        private TextBox txtCountyCode;
        private Label lblCountyCode;
        private TextBox txtNameAlimontyReceipt;
        private Label label1;

        #endregion
        #endregion

        #region - CONSTRUCTOR -

        public MS()
        {
            InitializeComponent();
        }

        #endregion

        #region - OVERRIDES -
        #region - PUBLIC -
        public override XMLBean Data
        {
            set
            {
                data = (MSLogic)value;
                txtCountyCode.Text = data.CountyCode;
                // Both buttons are assigned from Efile, so exactly one ends up checked.
                rdoBtnEfile_Yes.Checked = data.Efile;
                rdoBtnEfile_No.Checked = !data.Efile;
                txtNameAlimontyReceipt.Text = data.NameAlimontyReceipt;
                txtStateOfResidency.Text = data.StateOfResidency;

            }
            get
            {
                data = new MSLogic();
                data.CountyCode = txtCountyCode.Text;
                data.Efile = rdoBtnEfile_Yes.Checked;
                data.NameAlimontyReceipt = txtNameAlimontyReceipt.Text;
                data.StateOfResidency = txtStateOfResidency.Text;
                return data;
            }
        }

        #endregion

        #region - PROTECTED -

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region - DESIGNER -

        /// <summary>
        /// Tab order inside the group follows TabIndex: county code 0, state 1, name 2, Yes 3, No
        /// 4, which matches the rows top to bottom at Y 33, 68, 97 and 131.
        /// </summary>
        private void InitializeComponent()
        {
            group0MSIPQuestions = new GroupBox();
            txtNameAlimontyReceipt = new TextBox();
            label1 = new Label();
            rdoBtnEfile_No = new RadioButton();
            rdoBtnEfile_Yes = new RadioButton();
            lblEfileReturn = new Label();
            txtStateOfResidency = new TextBox();
            lblSchoolDistNumber = new Label();
            txtCountyCode = new TextBox();
            lblCountyCode = new Label();
            dataPanel.SuspendLayout();
            panelContents.SuspendLayout();
            group0MSIPQuestions.SuspendLayout();
            SuspendLayout();

            lblTitle.Size = new Size(184, 18);
            lblTitle.Text = "Mississippi State Interview:";

            btnNext.Location = new Point(96, 293);

            dataPanel.AutoSize = false;
            dataPanel.Controls.Add(group0MSIPQuestions);
            dataPanel.Size = new Size(584, 268);
            dataPanel.Controls.SetChildIndex(lblTitle, 0);
            dataPanel.Controls.SetChildIndex(group0MSIPQuestions, 0);

            btnPrevious.Location = new Point(15, 293);

            panelContents.AutoSize = false;
            panelContents.Size = new Size(590, 274);

            group0MSIPQuestions.Controls.Add(txtNameAlimontyReceipt);
            group0MSIPQuestions.Controls.Add(label1);
            group0MSIPQuestions.Controls.Add(rdoBtnEfile_No);
            group0MSIPQuestions.Controls.Add(rdoBtnEfile_Yes);
            group0MSIPQuestions.Controls.Add(lblEfileReturn);
            group0MSIPQuestions.Controls.Add(txtStateOfResidency);
            group0MSIPQuestions.Controls.Add(lblSchoolDistNumber);
            group0MSIPQuestions.Controls.Add(txtCountyCode);
            group0MSIPQuestions.Controls.Add(lblCountyCode);
            group0MSIPQuestions.Location = new Point(5, 40);
            group0MSIPQuestions.Name = "group0MSIPQuestions";
            group0MSIPQuestions.Size = new Size(564, 213);
            group0MSIPQuestions.TabIndex = 0;
            group0MSIPQuestions.TabStop = false;

            txtNameAlimontyReceipt.Location = new Point(326, 97);
            txtNameAlimontyReceipt.MaxLength = 35;
            txtNameAlimontyReceipt.Name = "txtNameAlimontyReceipt";
            txtNameAlimontyReceipt.Size = new Size(223, 23);
            txtNameAlimontyReceipt.TabIndex = 2;

            label1.AutoSize = true;
            label1.Location = new Point(19, 100);
            label1.Name = "label1";
            label1.Size = new Size(301, 17);
            label1.TabIndex = 26;
            label1.Text = "If you paid alimony, enter the recipient's name:";

            rdoBtnEfile_No.AutoSize = true;
            rdoBtnEfile_No.Location = new Point(367, 131);
            rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            rdoBtnEfile_No.Size = new Size(44, 21);
            rdoBtnEfile_No.TabIndex = 4;
            rdoBtnEfile_No.TabStop = true;
            rdoBtnEfile_No.Text = "No";
            rdoBtnEfile_No.UseVisualStyleBackColor = true;

            rdoBtnEfile_Yes.AutoSize = true;
            rdoBtnEfile_Yes.Location = new Point(311, 131);
            rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
            rdoBtnEfile_Yes.Size = new Size(50, 21);
            rdoBtnEfile_Yes.TabIndex = 3;
            rdoBtnEfile_Yes.TabStop = true;
            rdoBtnEfile_Yes.Text = "Yes";
            rdoBtnEfile_Yes.UseVisualStyleBackColor = true;

            lblEfileReturn.AutoSize = true;
            lblEfileReturn.Location = new Point(19, 133);
            lblEfileReturn.Name = "lblEfileReturn";
            lblEfileReturn.Size = new Size(286, 17);
            lblEfileReturn.TabIndex = 13;
            lblEfileReturn.Text = "Do you want to electronically file this return?";

            txtStateOfResidency.Location = new Point(403, 68);
            txtStateOfResidency.MaxLength = 2;
            txtStateOfResidency.Name = "txtStateOfResidency";
            txtStateOfResidency.Size = new Size(37, 23);
            txtStateOfResidency.TabIndex = 1;

            lblSchoolDistNumber.AutoSize = true;
            lblSchoolDistNumber.Location = new Point(19, 71);
            lblSchoolDistNumber.Name = "lblSchoolDistNumber";
            lblSchoolDistNumber.Size = new Size(378, 17);
            lblSchoolDistNumber.TabIndex = 2;
            lblSchoolDistNumber.Text = "If you paid alimony, enter the recipient's state of residency:";

            txtCountyCode.Location = new Point(184, 33);
            txtCountyCode.MaxLength = 2;
            txtCountyCode.Name = "txtCountyCode";
            txtCountyCode.Size = new Size(36, 23);
            txtCountyCode.TabIndex = 0;

            lblCountyCode.AutoSize = true;
            lblCountyCode.Location = new Point(19, 36);
            lblCountyCode.Name = "lblCountyCode";
            lblCountyCode.Size = new Size(159, 17);
            lblCountyCode.TabIndex = 0;
            lblCountyCode.Text = "Enter your county code:";

            AutoScaleDimensions = new SizeF(6F, 13F);
            Name = SCREEN_KEY;
            Size = new Size(623, 326);
            Title = "Mississippi State Interview:";

            dataPanel.ResumeLayout(false);
            dataPanel.PerformLayout();
            panelContents.ResumeLayout(false);
            group0MSIPQuestions.ResumeLayout(false);
            group0MSIPQuestions.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
