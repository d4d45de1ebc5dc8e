/*
 * Missouri interview screen that maps an MOLogic bean onto six questions: county code, own and
 * spouse's full disability, dependents aged 65 or over, electronic filing and preparer
 * authorization. The Data setter copies each bean value into its control. The getter builds a
 * fresh MOLogic from the current control state, so the two must be kept in step when a field is
 * added. InitializeComponent stacks one panel per question inside the inherited dataPanel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public class MO : TitleInterviewPanel
    {
        #region - CONSTANTS -
        #region - PUBLIC -
        public const string SCREEN_KEY = "MO";
        #endregion
        #endregion

        #region - PRIVATE -

        private MOLogic data;
        private IContainer components;
        private Panel panel5;
        private Label label4;
        private Panel panel4;
        private CheckBox ckBxSpouseDisabled;
        private Panel panel3;
        private CheckBox ckBxDisabled;
        private Panel panel2;
        private TextBox txtBxCountyCode;
        private Label label1;
        private Panel panel6;
        private RadioButton rdBtFileReturnNo;
        private RadioButton rdBtFileReturnYes;
        private Label label5;
        private Panel panel7;
        private CheckBox ckBxAuthorize;
        private MaskedTextBox txtDependents;

        #endregion

        #region - CONSTRUCTOR -
        public MO()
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
                data = (MOLogic)value;
                txtBxCountyCode.Text = data.CountyCode;
                if (data.Disabled == true)
                {
                    ckBxDisabled.Checked = true;
                }
                else
                {
                    // Both branches assign, so a reused panel never keeps a check left from an
                    // earlier bean.
                    ckBxDisabled.Checked = false;
                }
                if (data.SpouseDisabled == true)
                {
                    ckBxSpouseDisabled.Checked = true;
                }
                else
                {
                    ckBxSpouseDisabled.Checked = false;
                }
                // The box's "99" mask has two digit positions, so a count above 99 cannot be
                // entered.
                txtDependents.Text = data.DependentsOver65;
                if (data.FileReturn == true)
                {
                    rdBtFileReturnYes.Checked = true;
                }
                else
                {
                    rdBtFileReturnNo.Checked = true;
                }
                if (data.Authorize == true)
                {
                    ckBxAuthorize.Checked = true;
                }
                else
                {
                    ckBxAuthorize.Checked = false;
                }

            }
            get
            {
                data = new MOLogic();
                data.CountyCode = txtBxCountyCode.Text;
                data.Disabled = ckBxDisabled.Checked;
                data.SpouseDisabled = ckBxSpouseDisabled.Checked;
                // Stored as the box's text, not parsed as a number.
                data.DependentsOver65 = txtDependents.Text;
                // True only when Yes is checked; if neither button is checked, this is false.
                data.FileReturn = rdBtFileReturnYes.Checked;
                data.Authorize = ckBxAuthorize.Checked;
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

        #region - EVENTS - 
        /// <summary>
        /// Selecting all on entry lets a typed count replace the old one instead of being inserted
        /// among its digits.
        /// </summary>
        private void txtDependents_Enter(object sender, EventArgs e)
        {
            txtDependents.SelectAll();
        }
        #endregion

        #region - DESIGNER -
        /// <summary>
        /// Panels sit at Y 46, 94, 130, 166, 239 and 288; the last is 90 high and ends at 378,
        /// inside the 395-high dataPanel, with the navigation buttons below at Y 419.
        /// </summary>
        private void InitializeComponent()
        {
            panel2 = new Panel();
            txtBxCountyCode = new TextBox();
            label1 = new Label();
            panel3 = new Panel();
            ckBxDisabled = new CheckBox();
            panel4 = new Panel();
            ckBxSpouseDisabled = new CheckBox();
            panel5 = new Panel();
            txtDependents = new MaskedTextBox();
            label4 = new Label();
            panel6 = new Panel();
            rdBtFileReturnNo = new RadioButton();
            rdBtFileReturnYes = new RadioButton();
            label5 = new Label();
            panel7 = new Panel();
            ckBxAuthorize = new CheckBox();
            dataPanel.SuspendLayout();
            panelContents.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            panel5.SuspendLayout();
            panel6.SuspendLayout();
            panel7.SuspendLayout();
            SuspendLayout();

            lblTitle.Size = new Size(168, 18);
            lblTitle.Text = "Missouri State Interview:";

            btnNext.Location = new Point(96, 419);

            dataPanel.AutoSize = false;
            dataPanel.Controls.Add(panel7);
            dataPanel.Controls.Add(panel6);
            dataPanel.Controls.Add(panel5);
            dataPanel.Controls.Add(panel4);
            dataPanel.Controls.Add(panel3);
            dataPanel.Controls.Add(panel2);
            dataPanel.Size = new Size(471, 395);
            dataPanel.Controls.SetChildIndex(panel2, 0);
            dataPanel.Controls.SetChildIndex(panel3, 0);
            dataPanel.Controls.SetChildIndex(lblTitle, 0);
            dataPanel.Controls.SetChildIndex(panel4, 0);
            dataPanel.Controls.SetChildIndex(panel5, 0);
            dataPanel.Controls.SetChildIndex(panel6, 0);
            dataPanel.Controls.SetChildIndex(panel7, 0);

            btnPrevious.Location = new Point(15, 419);

            panelContents.AutoSize = false;
            panelContents.Size = new Size(476, 400);

            panel2.Controls.Add(txtBxCountyCode);
            panel2.Controls.Add(label1);
            panel2.Location = new Point(27, 46);
            panel2.Name = "panel2";
            panel2.Size = new Size(408, 42);
            panel2.TabIndex = 0;

            txtBxCountyCode.Location = new Point(355, 6);
            txtBxCountyCode.MaxLength = 4;
            txtBxCountyCode.Name = "txtBxCountyCode";
            txtBxCountyCode.Size = new Size(42, 23);
            txtBxCountyCode.TabIndex = 0;

            label1.AutoSize = true;
            label1.Location = new Point(3, 9);
            label1.Name = "label1";
            label1.Size = new Size(163, 17);
            label1.TabIndex = 0;
            label1.Text = "Enter your county code :";

            panel3.Controls.Add(ckBxDisabled);
            panel3.Location = new Point(27, 94);
            panel3.Name = "panel3";
            panel3.Size = new Size(408, 30);
            panel3.TabIndex = 1;

            ckBxDisabled.AutoSize = true;
            ckBxDisabled.Location = new Point(3, 3);
            ckBxDisabled.Name = "ckBxDisabled";
            ckBxDisabled.Size = new Size(263, 21);
            ckBxDisabled.TabIndex = 0;
            ckBxDisabled.Text = "Check here if you are 100% disabled.";
            ckBxDisabled.UseVisualStyleBackColor = true;

            panel4.Controls.Add(ckBxSpouseDisabled);
            panel4.Location = new Point(27, 130);
            panel4.Name = "panel4";
            panel4.Size = new Size(408, 30);
            panel4.TabIndex = 2;

            ckBxSpouseDisabled.AutoSize = true;
            ckBxSpouseDisabled.Location = new Point(3, 3);
            ckBxSpouseDisabled.Name = "ckBxSpouseDisabled";
            ckBxSpouseDisabled.Size = new Size(307, 21);
            ckBxSpouseDisabled.TabIndex = 0;
            ckBxSpouseDisabled.Text = "Check here if your spouse is 100% disabled.";
            ckBxSpouseDisabled.UseVisualStyleBackColor = true;

            panel5.Controls.Add(txtDependents);
            panel5.Controls.Add(label4);
            panel5.Location = new Point(27, 166);
            panel5.Name = "panel5";
            panel5.Size = new Size(408, 67);
            panel5.TabIndex = 3;

            txtDependents.Location = new Point(371, 30);
            txtDependents.Mask = "99";
            txtDependents.Name = "txtDependents";
            txtDependents.Size = new Size(26, 23);
            txtDependents.TabIndex = 0;
            txtDependents.Enter += new EventHandler(txtDependents_Enter);

            label4.Location = new Point(4, 3);
            label4.Name = "label4";
            label4.Size = new Size(390, 57);
            label4.TabIndex = 0;
            label4.Text = "Enter the number of dependents listed on your Federal return who are 65 years old or over and do not receive Medicaid or state funding :";

            panel6.Controls.Add(rdBtFileReturnNo);
            panel6.Controls.Add(rdBtFileReturnYes);
            panel6.Controls.Add(label5);
            panel6.Location = new Point(27, 239);
            panel6.Name = "panel6";
            panel6.Size = new Size(408, 43);
            panel6.TabIndex = 4;

            rdBtFileReturnNo.AutoSize = true;
            rdBtFileReturnNo.Location = new Point(352, 13);
            rdBtFileReturnNo.Name = "rdBtFileReturnNo";
            rdBtFileReturnNo.Size = new Size(44, 21);
            rdBtFileReturnNo.TabIndex = 1;
            rdBtFileReturnNo.TabStop = true;
            rdBtFileReturnNo.Text = "No";
            rdBtFileReturnNo.UseVisualStyleBackColor = true;

            rdBtFileReturnYes.AutoSize = true;
            rdBtFileReturnYes.Location = new Point(296, 13);
            rdBtFileReturnYes.Name = "rdBtFileReturnYes";
            rdBtFileReturnYes.Size = new Size(50, 21);
            rdBtFileReturnYes.TabIndex = 0;
            rdBtFileReturnYes.TabStop = true;
            rdBtFileReturnYes.Text = "Yes";
            rdBtFileReturnYes.UseVisualStyleBackColor = true;

            label5.AutoSize = true;
            label5.Location = new Point(4, 15);
            label5.Name = "label5";
            label5.Size = new Size(286, 17);
            label5.TabIndex = 0;
            label5.Text = "Do you want to electronically file this return?";

            panel7.Controls.Add(ckBxAuthorize);
            panel7.Location = new Point(27, 288);
            panel7.Name = "panel7";
            panel7.Size = new Size(408, 90);
            panel7.TabIndex = 5;

            ckBxAuthorize.Location = new Point(3, 3);
            ckBxAuthorize.Name = "ckBxAuthorize";
            ckBxAuthorize.Size = new Size(393, 84);
            ckBxAuthorize.TabIndex = 0;
            ckBxAuthorize.Text = "Check here if you want to authorize the Director of Revenue (or delegate) to discuss your return and attachments with the preparer or any member of the preparer's firm.";
            ckBxAuthorize.UseVisualStyleBackColor = true;

            AutoScaleDimensions = new SizeF(6F, 13F);
            Name = SCREEN_KEY;
            Size = new Size(502, 452);
            Title = "Missouri State Interview:";

            dataPanel.ResumeLayout(false);
            dataPanel.PerformLayout();
            panelContents.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel7.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
