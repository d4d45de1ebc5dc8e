/*
 * Shows six North Dakota questions: a reciprocity checkbox, three short text entries and two
 * yes/no radio pairs, each in its own panel. The Data property converts between these controls and
 * an NDLogic object. Reading Data builds a new NDLogic from the current control values, taking
 * only the Yes button of each pair. Assigning Data fills the controls back in, checking one button
 * per pair. The constructor also inserts the configured four-digit year into one question's text.
 */
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.Interview;
using System.ComponentModel;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public class ND : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "ND";
        private NDLogic data;
        public ND()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which sets label5's text with its {0}
            // placeholder. A second call would find no placeholder left to replace.
            label5.Text = string.Format(label5.Text, Settings.Default.FourDigitYear);
        }
        public override FenteDor.LorviLin.Interview.Logic.XMLBean Data
        {
            get
            {
                // Each read replaces the stored object, so earlier set values are not kept. A pair
                // with neither button checked gives false.
                this.data = new NDLogic();
                this.data.Resident = this.ckBxResident.Checked;
                this.data.StateOfReprocity = this.txtBxStateOfReprocity.Text;
                this.data.DistrictCode = this.txtBxDistrictCode.Text;
                // The mask "99" accepts up to two optional digits, matching the 1–12 range the
                // label asks for. The mask does not check that range itself.
                this.data.IncomeCode = this.txtBxIncomeCode.Text;
                this.data.PayedFederalTax = rdBtPayFedTaxYes.Checked;
                this.data.FileReturn = this.rdBtFileReturnYes.Checked;
                return data;
            }
            set
            {
                // The cast throws InvalidCastException if the bean is not an NDLogic.
                this.data = (NDLogic)value;
                ckBxResident.Checked = data.Resident;
                txtBxStateOfReprocity.Text = data.StateOfReprocity;
                txtBxDistrictCode.Text = data.DistrictCode;
                txtBxIncomeCode.Text = data.IncomeCode;
                // Checking one button unchecks its partner in the same panel, so each pair ends
                // with one button selected.
                if (data.PayedFederalTax)
                {
                    rdBtPayFedTaxYes.Checked = true;
                }
                else
                {
                    rdBtPayFedTaxNo.Checked = true;
                }
                if (data.FileReturn)
                {
                    rdBtFileReturnYes.Checked = true;
                }
                else
                {
                    rdBtFileReturnNo.Checked = true;
                }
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

        /// <summary>
        /// Creates six panels, each holding one question, and adds them to the inherited dataPanel.
        /// The SetChildIndex calls set the z-order of the panels and the title within dataPanel.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.ckBxResident = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtBxStateOfReprocity = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtBxDistrictCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.txtBxIncomeCode = new System.Windows.Forms.MaskedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rdBtPayFedTaxNo = new System.Windows.Forms.RadioButton();
            this.rdBtPayFedTaxYes = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rdBtFileReturnNo = new System.Windows.Forms.RadioButton();
            this.rdBtFileReturnYes = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(200, 18);
            this.lblTitle.Text = "North Dakota State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 407);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.panel6);
            this.dataPanel.Controls.Add(this.panel5);
            this.dataPanel.Controls.Add(this.panel4);
            this.dataPanel.Controls.Add(this.panel3);
            this.dataPanel.Controls.Add(this.panel2);
            this.dataPanel.Controls.Add(this.panel1);
            this.dataPanel.Size = new System.Drawing.Size(469, 382);
            this.dataPanel.Controls.SetChildIndex(this.panel1, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel3, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel4, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel5, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel6, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 407);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(475, 388);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ckBxResident);
            this.panel1.Location = new System.Drawing.Point(41, 46);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(406, 64);
            this.panel1.TabIndex = 0;
            // 
            // ckBxResident
            // 
            this.ckBxResident.Location = new System.Drawing.Point(6, 3);
            this.ckBxResident.Name = "ckBxResident";
            this.ckBxResident.Size = new System.Drawing.Size(389, 46);
            this.ckBxResident.TabIndex = 0;
            this.ckBxResident.Text = "Check here if you are a resident of Minnesota or Montana and qualify for reciprocity.";
            this.ckBxResident.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtBxStateOfReprocity);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new System.Drawing.Point(41, 116);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(406, 46);
            this.panel2.TabIndex = 1;
            // 
            // txtBxStateOfReprocity
            // 
            this.txtBxStateOfReprocity.Location = new System.Drawing.Point(361, 12);
            this.txtBxStateOfReprocity.MaxLength = 2;
            this.txtBxStateOfReprocity.Name = "txtBxStateOfReprocity";
            this.txtBxStateOfReprocity.Size = new System.Drawing.Size(34, 23);
            this.txtBxStateOfReprocity.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(266, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Enter the state of reciprocity (MT or MN):";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtBxDistrictCode);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(41, 168);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(406, 46);
            this.panel3.TabIndex = 2;
            // 
            // txtBxDistrictCode
            // 
            this.txtBxDistrictCode.Location = new System.Drawing.Point(318, 12);
            this.txtBxDistrictCode.MaxLength = 6;
            this.txtBxDistrictCode.Name = "txtBxDistrictCode";
            this.txtBxDistrictCode.Size = new System.Drawing.Size(77, 23);
            this.txtBxDistrictCode.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(203, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "Enter your school district code:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.txtBxIncomeCode);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Location = new System.Drawing.Point(41, 220);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(406, 44);
            this.panel4.TabIndex = 3;
            // 
            // txtBxIncomeCode
            // 
            this.txtBxIncomeCode.Location = new System.Drawing.Point(371, 11);
            this.txtBxIncomeCode.Mask = "99";
            this.txtBxIncomeCode.Name = "txtBxIncomeCode";
            this.txtBxIncomeCode.Size = new System.Drawing.Size(24, 23);
            this.txtBxIncomeCode.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(259, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "Enter your income source code (1 – 12):";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rdBtPayFedTaxNo);
            this.panel5.Controls.Add(this.rdBtPayFedTaxYes);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Location = new System.Drawing.Point(41, 270);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(406, 44);
            this.panel5.TabIndex = 4;
            // 
            // rdBtPayFedTaxNo
            // 
            this.rdBtPayFedTaxNo.AutoSize = true;
            this.rdBtPayFedTaxNo.Location = new System.Drawing.Point(351, 9);
            this.rdBtPayFedTaxNo.Name = "rdBtPayFedTaxNo";
            this.rdBtPayFedTaxNo.Size = new System.Drawing.Size(44, 21);
            this.rdBtPayFedTaxNo.TabIndex = 1;
            this.rdBtPayFedTaxNo.TabStop = true;
            this.rdBtPayFedTaxNo.Text = "No";
            this.rdBtPayFedTaxNo.UseVisualStyleBackColor = true;
            // 
            // rdBtPayFedTaxYes
            // 
            this.rdBtPayFedTaxYes.AutoSize = true;
            this.rdBtPayFedTaxYes.Location = new System.Drawing.Point(293, 9);
            this.rdBtPayFedTaxYes.Name = "rdBtPayFedTaxYes";
            this.rdBtPayFedTaxYes.Size = new System.Drawing.Size(50, 21);
            this.rdBtPayFedTaxYes.TabIndex = 0;
            this.rdBtPayFedTaxYes.TabStop = true;
            this.rdBtPayFedTaxYes.Text = "Yes";
            this.rdBtPayFedTaxYes.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(266, 38);
            this.label5.TabIndex = 0;
            this.label5.Text = "Were you required to pay estimated Federal income tax for {0}?";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.rdBtFileReturnNo);
            this.panel6.Controls.Add(this.rdBtFileReturnYes);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Location = new System.Drawing.Point(41, 320);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(406, 44);
            this.panel6.TabIndex = 5;
            // 
            // rdBtFileReturnNo
            // 
            this.rdBtFileReturnNo.AutoSize = true;
            this.rdBtFileReturnNo.Location = new System.Drawing.Point(351, 9);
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
            this.rdBtFileReturnYes.Location = new System.Drawing.Point(295, 9);
            this.rdBtFileReturnYes.Name = "rdBtFileReturnYes";
            this.rdBtFileReturnYes.Size = new System.Drawing.Size(50, 21);
            this.rdBtFileReturnYes.TabIndex = 0;
            this.rdBtFileReturnYes.TabStop = true;
            this.rdBtFileReturnYes.Text = "Yes";
            this.rdBtFileReturnYes.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(286, 17);
            this.label6.TabIndex = 0;
            this.label6.Text = "Do you want to electronically file this return?";
            // 
            // ND
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = SCREEN_KEY;
            this.Size = new System.Drawing.Size(501, 440);
            this.Title = "North Dakota State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox ckBxResident;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// MaxLength 2 limits this box to a two-letter state code, such as MT or MN from the label.
        /// </summary>
        private System.Windows.Forms.TextBox txtBxStateOfReprocity;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.MaskedTextBox txtBxIncomeCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// MaxLength 6 caps the school district code at six characters.
        /// </summary>
        private System.Windows.Forms.TextBox txtBxDistrictCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdBtPayFedTaxNo;
        private System.Windows.Forms.RadioButton rdBtPayFedTaxYes;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton rdBtFileReturnNo;
        private System.Windows.Forms.RadioButton rdBtFileReturnYes;
        private System.Windows.Forms.Label label6;
    }
}
