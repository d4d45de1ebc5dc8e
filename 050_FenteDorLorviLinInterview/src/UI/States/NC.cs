/*
 * Shows a county code box, a child-care expense box and a yes/no e-file pair, and converts between
 * them and an NCLogic object through the Data property. Reading Data copies the two texts and the
 * Yes button into a new NCLogic. Assigning Data writes them back and sets both radio buttons
 * explicitly.
 */
using System.Text;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.Interview;
using System.Data;
using System.ComponentModel;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public class NC : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "NC";
        private NCLogic data;
        public NC()
        {
            InitializeComponent();
        }

        public override XMLBean Data
        {
            get
            {
                // Every read makes a new object, so the value returned reflects only the current
                // control state.
                this.data = new NCLogic();
                this.data.CountyCode = this.txtCountyCode.Text;
                // The mask of ten '0' characters takes only digits and allows no separators or
                // decimals.
                this.data.ChildCareExpenses = this.mskdChildCareExpenses.Text;
                this.data.Efile = rdoBtnEfile_Yes.Checked;
                return data;
            }
            set
            {
                // The cast throws InvalidCastException if the bean is not an NCLogic.
                this.data = (NCLogic)value;
                this.txtCountyCode.Text = data.CountyCode;
                this.mskdChildCareExpenses.Text = data.ChildCareExpenses;
                this.rdoBtnEfile_Yes.Checked = data.Efile;
                // Both buttons are set from the one flag, so after a set exactly one of them is
                // checked.
                this.rdoBtnEfile_No.Checked = !data.Efile;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NC));
            this.group0NCIPQuestions = new System.Windows.Forms.GroupBox();
            this.mskdChildCareExpenses = new System.Windows.Forms.MaskedTextBox();
            this.rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
            this.rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            this.lblEfileReturn = new System.Windows.Forms.Label();
            this.lblSchoolDistNumber = new System.Windows.Forms.Label();
            this.txtCountyCode = new System.Windows.Forms.TextBox();
            this.lblCountyCode = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.group0NCIPQuestions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(203, 18);
            this.lblTitle.Text = "North Carolina State Interview";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 258);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.group0NCIPQuestions);
            this.dataPanel.Size = new System.Drawing.Size(583, 234);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.group0NCIPQuestions, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 258);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(589, 239);
            // 
            // group0NCIPQuestions
            // 
            this.group0NCIPQuestions.Controls.Add(this.mskdChildCareExpenses);
            this.group0NCIPQuestions.Controls.Add(this.rdoBtnEfile_No);
            this.group0NCIPQuestions.Controls.Add(this.rdoBtnEfile_Yes);
            this.group0NCIPQuestions.Controls.Add(this.lblEfileReturn);
            this.group0NCIPQuestions.Controls.Add(this.lblSchoolDistNumber);
            this.group0NCIPQuestions.Controls.Add(this.txtCountyCode);
            this.group0NCIPQuestions.Controls.Add(this.lblCountyCode);
            this.group0NCIPQuestions.Location = new System.Drawing.Point(15, 37);
            this.group0NCIPQuestions.Name = "group0NCIPQuestions";
            this.group0NCIPQuestions.Size = new System.Drawing.Size(541, 175);
            this.group0NCIPQuestions.TabIndex = 0;
            this.group0NCIPQuestions.TabStop = false;
            // 
            // mskdChildCareExpenses
            // 
            this.mskdChildCareExpenses.Location = new System.Drawing.Point(427, 113);
            this.mskdChildCareExpenses.Mask = "0000000000";
            this.mskdChildCareExpenses.Name = "mskdChildCareExpenses";
            this.mskdChildCareExpenses.Size = new System.Drawing.Size(82, 23);
            this.mskdChildCareExpenses.TabIndex = 1;
            // 
            // rdoBtnEfile_No
            // 
            this.rdoBtnEfile_No.AutoSize = true;
            this.rdoBtnEfile_No.Location = new System.Drawing.Point(359, 143);
            this.rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            this.rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnEfile_No.TabIndex = 3;
            this.rdoBtnEfile_No.TabStop = true;
            this.rdoBtnEfile_No.Text = "No";
            this.rdoBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // rdoBtnEfile_Yes
            // 
            this.rdoBtnEfile_Yes.AutoSize = true;
            this.rdoBtnEfile_Yes.Location = new System.Drawing.Point(303, 143);
            this.rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
            this.rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnEfile_Yes.TabIndex = 2;
            this.rdoBtnEfile_Yes.TabStop = true;
            this.rdoBtnEfile_Yes.Text = "Yes";
            this.rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // lblEfileReturn
            // 
            this.lblEfileReturn.AutoSize = true;
            this.lblEfileReturn.Location = new System.Drawing.Point(11, 145);
            this.lblEfileReturn.Name = "lblEfileReturn";
            this.lblEfileReturn.Size = new System.Drawing.Size(286, 17);
            this.lblEfileReturn.TabIndex = 13;
            this.lblEfileReturn.Text = "Do you want to electronically file this return?";
            // 
            // lblSchoolDistNumber
            // 
            this.lblSchoolDistNumber.Location = new System.Drawing.Point(11, 68);
            this.lblSchoolDistNumber.Name = "lblSchoolDistNumber";
            this.lblSchoolDistNumber.Size = new System.Drawing.Size(410, 68);
            this.lblSchoolDistNumber.TabIndex = 2;
            this.lblSchoolDistNumber.Text = resources.GetString("lblSchoolDistNumber.Text");
            // 
            // txtCountyCode
            // 
            this.txtCountyCode.Location = new System.Drawing.Point(359, 42);
            this.txtCountyCode.MaxLength = 24;
            this.txtCountyCode.Name = "txtCountyCode";
            this.txtCountyCode.Size = new System.Drawing.Size(150, 23);
            this.txtCountyCode.TabIndex = 0;
            // 
            // lblCountyCode
            // 
            this.lblCountyCode.Location = new System.Drawing.Point(11, 27);
            this.lblCountyCode.Name = "lblCountyCode";
            this.lblCountyCode.Size = new System.Drawing.Size(342, 39);
            this.lblCountyCode.TabIndex = 0;
            this.lblCountyCode.Text = "Enter your county code (001 - 101), followed by one space, and county of residence:";
            // 
            // NC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = SCREEN_KEY;
            this.Size = new System.Drawing.Size(623, 291);
            this.Title = "North Carolina State Interview";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.group0NCIPQuestions.ResumeLayout(false);
            this.group0NCIPQuestions.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox group0NCIPQuestions;
        private System.Windows.Forms.RadioButton rdoBtnEfile_No;
        private System.Windows.Forms.RadioButton rdoBtnEfile_Yes;
        private System.Windows.Forms.Label lblEfileReturn;
        private System.Windows.Forms.Label lblSchoolDistNumber;
        /// <summary>
        /// MaxLength 24 caps the typed county code and name. The text is passed to NCLogic as
        /// typed.
        /// </summary>
        private System.Windows.Forms.TextBox txtCountyCode;
        private System.Windows.Forms.Label lblCountyCode;
        private System.Windows.Forms.MaskedTextBox mskdChildCareExpenses;
    }
}
