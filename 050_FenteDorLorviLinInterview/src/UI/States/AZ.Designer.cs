namespace FenteDor.LorviLin.Interview.UI.States
{
    partial class AZ
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMarriedFilingHoH = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbMarriedHoHYes = new System.Windows.Forms.RadioButton();
            this.rbMarriedFillingHoHNo = new System.Windows.Forms.RadioButton();
            this.lblMFSSpouseOneDep = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbMFSOneDepYes = new System.Windows.Forms.RadioButton();
            this.rbMFSOneDepNo = new System.Windows.Forms.RadioButton();
            this.ckbSpouseItemized = new System.Windows.Forms.CheckBox();
            this.lblIncreasedExciseTaxCredit = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbExciseTaxCreditNo = new System.Windows.Forms.RadioButton();
            this.rbExciseTaxCreditYes = new System.Windows.Forms.RadioButton();
            this.lblAmountClaimed = new System.Windows.Forms.Label();
            this.lblElectronicallyFile = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rbElectronicallyFileNo = new System.Windows.Forms.RadioButton();
            this.rbElectronicallyFileYes = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rdbFederalPIN_No = new System.Windows.Forms.RadioButton();
            this.rdbFederalPIN_Yes = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rdbSpouseFederalPIN_No = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rdbSpouseFederalPIN_Yes = new System.Windows.Forms.RadioButton();
            this.AmountClaimed = new System.Windows.Forms.TextBox();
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
            this.lblTitle.Size = new System.Drawing.Size(161, 18);
            this.lblTitle.Text = "Arizona State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 369);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.AmountClaimed);
            this.dataPanel.Controls.Add(this.label2);
            this.dataPanel.Controls.Add(this.panel6);
            this.dataPanel.Controls.Add(this.lblMarriedFilingHoH);
            this.dataPanel.Controls.Add(this.panel5);
            this.dataPanel.Controls.Add(this.label1);
            this.dataPanel.Controls.Add(this.lblElectronicallyFile);
            this.dataPanel.Controls.Add(this.lblMFSSpouseOneDep);
            this.dataPanel.Controls.Add(this.panel4);
            this.dataPanel.Controls.Add(this.lblAmountClaimed);
            this.dataPanel.Controls.Add(this.lblIncreasedExciseTaxCredit);
            this.dataPanel.Controls.Add(this.panel3);
            this.dataPanel.Controls.Add(this.panel2);
            this.dataPanel.Controls.Add(this.ckbSpouseItemized);
            this.dataPanel.Controls.Add(this.panel1);
            this.dataPanel.Size = new System.Drawing.Size(575, 345);
            this.dataPanel.Controls.SetChildIndex(this.panel1, 0);
            this.dataPanel.Controls.SetChildIndex(this.ckbSpouseItemized, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel3, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblIncreasedExciseTaxCredit, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblAmountClaimed, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel4, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblMFSSpouseOneDep, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblElectronicallyFile, 0);
            this.dataPanel.Controls.SetChildIndex(this.label1, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel5, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblMarriedFilingHoH, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel6, 0);
            this.dataPanel.Controls.SetChildIndex(this.label2, 0);
            this.dataPanel.Controls.SetChildIndex(this.AmountClaimed, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 369);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(582, 350);
            // 
            // lblMarriedFilingHoH
            // 
            this.lblMarriedFilingHoH.AutoSize = true;
            this.lblMarriedFilingHoH.Location = new System.Drawing.Point(41, 45);
            this.lblMarriedFilingHoH.Name = "lblMarriedFilingHoH";
            this.lblMarriedFilingHoH.Size = new System.Drawing.Size(315, 17);
            this.lblMarriedFilingHoH.TabIndex = 1;
            this.lblMarriedFilingHoH.Text = "Are you married but filing as head of household?";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbMarriedHoHYes);
            this.panel1.Controls.Add(this.rbMarriedFillingHoHNo);
            this.panel1.Location = new System.Drawing.Point(436, 33);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(117, 40);
            this.panel1.TabIndex = 0;
            // 
            // rbMarriedHoHYes
            // 
            this.rbMarriedHoHYes.AutoSize = true;
            this.rbMarriedHoHYes.Location = new System.Drawing.Point(6, 9);
            this.rbMarriedHoHYes.Name = "rbMarriedHoHYes";
            this.rbMarriedHoHYes.Size = new System.Drawing.Size(50, 21);
            this.rbMarriedHoHYes.TabIndex = 0;
            this.rbMarriedHoHYes.TabStop = true;
            this.rbMarriedHoHYes.Text = "Yes";
            this.rbMarriedHoHYes.UseVisualStyleBackColor = true;
            // 
            // rbMarriedFillingHoHNo
            // 
            this.rbMarriedFillingHoHNo.AutoSize = true;
            this.rbMarriedFillingHoHNo.Location = new System.Drawing.Point(62, 9);
            this.rbMarriedFillingHoHNo.Name = "rbMarriedFillingHoHNo";
            this.rbMarriedFillingHoHNo.Size = new System.Drawing.Size(44, 21);
            this.rbMarriedFillingHoHNo.TabIndex = 1;
            this.rbMarriedFillingHoHNo.TabStop = true;
            this.rbMarriedFillingHoHNo.Text = "No";
            this.rbMarriedFillingHoHNo.UseVisualStyleBackColor = true;
            // 
            // lblMFSSpouseOneDep
            // 
            this.lblMFSSpouseOneDep.Location = new System.Drawing.Point(41, 82);
            this.lblMFSSpouseOneDep.Name = "lblMFSSpouseOneDep";
            this.lblMFSSpouseOneDep.Size = new System.Drawing.Size(389, 42);
            this.lblMFSSpouseOneDep.TabIndex = 3;
            this.lblMFSSpouseOneDep.Text = "If married filing separately, is your spouse claiming at least one dependent?";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbMFSOneDepYes);
            this.panel2.Controls.Add(this.rbMFSOneDepNo);
            this.panel2.Location = new System.Drawing.Point(436, 92);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(117, 29);
            this.panel2.TabIndex = 1;
            // 
            // rbMFSOneDepYes
            // 
            this.rbMFSOneDepYes.AutoSize = true;
            this.rbMFSOneDepYes.Location = new System.Drawing.Point(6, 3);
            this.rbMFSOneDepYes.Name = "rbMFSOneDepYes";
            this.rbMFSOneDepYes.Size = new System.Drawing.Size(50, 21);
            this.rbMFSOneDepYes.TabIndex = 0;
            this.rbMFSOneDepYes.TabStop = true;
            this.rbMFSOneDepYes.Text = "Yes";
            this.rbMFSOneDepYes.UseVisualStyleBackColor = true;
            // 
            // rbMFSOneDepNo
            // 
            this.rbMFSOneDepNo.AutoSize = true;
            this.rbMFSOneDepNo.Location = new System.Drawing.Point(62, 3);
            this.rbMFSOneDepNo.Name = "rbMFSOneDepNo";
            this.rbMFSOneDepNo.Size = new System.Drawing.Size(44, 21);
            this.rbMFSOneDepNo.TabIndex = 1;
            this.rbMFSOneDepNo.TabStop = true;
            this.rbMFSOneDepNo.Text = "No";
            this.rbMFSOneDepNo.UseVisualStyleBackColor = true;
            // 
            // ckbSpouseItemized
            // 
            this.ckbSpouseItemized.Location = new System.Drawing.Point(44, 127);
            this.ckbSpouseItemized.Name = "ckbSpouseItemized";
            this.ckbSpouseItemized.Size = new System.Drawing.Size(386, 38);
            this.ckbSpouseItemized.TabIndex = 2;
            this.ckbSpouseItemized.Text = "Check here if married filing separately and your spouse itemized on his or her Fe" +
    "deral and Arizona returns.";
            this.ckbSpouseItemized.UseVisualStyleBackColor = true;
            // 
            // lblIncreasedExciseTaxCredit
            // 
            this.lblIncreasedExciseTaxCredit.AutoSize = true;
            this.lblIncreasedExciseTaxCredit.Location = new System.Drawing.Point(41, 170);
            this.lblIncreasedExciseTaxCredit.Name = "lblIncreasedExciseTaxCredit";
            this.lblIncreasedExciseTaxCredit.Size = new System.Drawing.Size(389, 17);
            this.lblIncreasedExciseTaxCredit.TabIndex = 7;
            this.lblIncreasedExciseTaxCredit.Text = "Has anyone in your household claimed the excise tax credit?";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbExciseTaxCreditNo);
            this.panel3.Controls.Add(this.rbExciseTaxCreditYes);
            this.panel3.Location = new System.Drawing.Point(436, 157);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(117, 38);
            this.panel3.TabIndex = 3;
            // 
            // rbExciseTaxCreditNo
            // 
            this.rbExciseTaxCreditNo.AutoSize = true;
            this.rbExciseTaxCreditNo.Location = new System.Drawing.Point(59, 9);
            this.rbExciseTaxCreditNo.Name = "rbExciseTaxCreditNo";
            this.rbExciseTaxCreditNo.Size = new System.Drawing.Size(44, 21);
            this.rbExciseTaxCreditNo.TabIndex = 1;
            this.rbExciseTaxCreditNo.TabStop = true;
            this.rbExciseTaxCreditNo.Text = "No";
            this.rbExciseTaxCreditNo.UseVisualStyleBackColor = true;
            // 
            // rbExciseTaxCreditYes
            // 
            this.rbExciseTaxCreditYes.AutoSize = true;
            this.rbExciseTaxCreditYes.Location = new System.Drawing.Point(3, 9);
            this.rbExciseTaxCreditYes.Name = "rbExciseTaxCreditYes";
            this.rbExciseTaxCreditYes.Size = new System.Drawing.Size(50, 21);
            this.rbExciseTaxCreditYes.TabIndex = 0;
            this.rbExciseTaxCreditYes.TabStop = true;
            this.rbExciseTaxCreditYes.Text = "Yes";
            this.rbExciseTaxCreditYes.UseVisualStyleBackColor = true;
            // 
            // lblAmountClaimed
            // 
            this.lblAmountClaimed.AutoSize = true;
            this.lblAmountClaimed.Location = new System.Drawing.Point(73, 201);
            this.lblAmountClaimed.Name = "lblAmountClaimed";
            this.lblAmountClaimed.Size = new System.Drawing.Size(357, 17);
            this.lblAmountClaimed.TabIndex = 9;
            this.lblAmountClaimed.Text = "If so, please list the amount claimed by other person(s):";
            // 
            // lblElectronicallyFile
            // 
            this.lblElectronicallyFile.AutoSize = true;
            this.lblElectronicallyFile.Location = new System.Drawing.Point(41, 229);
            this.lblElectronicallyFile.Name = "lblElectronicallyFile";
            this.lblElectronicallyFile.Size = new System.Drawing.Size(286, 17);
            this.lblElectronicallyFile.TabIndex = 11;
            this.lblElectronicallyFile.Text = "Do you want to electronically file this return?";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rbElectronicallyFileNo);
            this.panel4.Controls.Add(this.rbElectronicallyFileYes);
            this.panel4.Location = new System.Drawing.Point(436, 224);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(117, 30);
            this.panel4.TabIndex = 5;
            // 
            // rbElectronicallyFileNo
            // 
            this.rbElectronicallyFileNo.AutoSize = true;
            this.rbElectronicallyFileNo.Location = new System.Drawing.Point(59, 3);
            this.rbElectronicallyFileNo.Name = "rbElectronicallyFileNo";
            this.rbElectronicallyFileNo.Size = new System.Drawing.Size(44, 21);
            this.rbElectronicallyFileNo.TabIndex = 1;
            this.rbElectronicallyFileNo.TabStop = true;
            this.rbElectronicallyFileNo.Text = "No";
            this.rbElectronicallyFileNo.UseVisualStyleBackColor = true;
            // 
            // rbElectronicallyFileYes
            // 
            this.rbElectronicallyFileYes.AutoSize = true;
            this.rbElectronicallyFileYes.Location = new System.Drawing.Point(3, 3);
            this.rbElectronicallyFileYes.Name = "rbElectronicallyFileYes";
            this.rbElectronicallyFileYes.Size = new System.Drawing.Size(50, 21);
            this.rbElectronicallyFileYes.TabIndex = 0;
            this.rbElectronicallyFileYes.TabStop = true;
            this.rbElectronicallyFileYes.Text = "Yes";
            this.rbElectronicallyFileYes.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rdbFederalPIN_No);
            this.panel5.Controls.Add(this.rdbFederalPIN_Yes);
            this.panel5.Location = new System.Drawing.Point(436, 260);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(117, 30);
            this.panel5.TabIndex = 6;
            // 
            // rdbFederalPIN_No
            // 
            this.rdbFederalPIN_No.AutoSize = true;
            this.rdbFederalPIN_No.Location = new System.Drawing.Point(59, 6);
            this.rdbFederalPIN_No.Name = "rdbFederalPIN_No";
            this.rdbFederalPIN_No.Size = new System.Drawing.Size(44, 21);
            this.rdbFederalPIN_No.TabIndex = 1;
            this.rdbFederalPIN_No.TabStop = true;
            this.rdbFederalPIN_No.Text = "No";
            this.rdbFederalPIN_No.UseVisualStyleBackColor = true;
            // 
            // rdbFederalPIN_Yes
            // 
            this.rdbFederalPIN_Yes.AutoSize = true;
            this.rdbFederalPIN_Yes.Location = new System.Drawing.Point(3, 6);
            this.rdbFederalPIN_Yes.Name = "rdbFederalPIN_Yes";
            this.rdbFederalPIN_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdbFederalPIN_Yes.TabIndex = 0;
            this.rdbFederalPIN_Yes.TabStop = true;
            this.rdbFederalPIN_Yes.Text = "Yes";
            this.rdbFederalPIN_Yes.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(41, 256);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(359, 34);
            this.label1.TabIndex = 13;
            this.label1.Text = "Do you elect to use your Federal PIN as your signature on your Arizona return?";
            // 
            // rdbSpouseFederalPIN_No
            // 
            this.rdbSpouseFederalPIN_No.AutoSize = true;
            this.rdbSpouseFederalPIN_No.Location = new System.Drawing.Point(59, 3);
            this.rdbSpouseFederalPIN_No.Name = "rdbSpouseFederalPIN_No";
            this.rdbSpouseFederalPIN_No.Size = new System.Drawing.Size(44, 21);
            this.rdbSpouseFederalPIN_No.TabIndex = 1;
            this.rdbSpouseFederalPIN_No.TabStop = true;
            this.rdbSpouseFederalPIN_No.Text = "No";
            this.rdbSpouseFederalPIN_No.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(41, 296);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(359, 34);
            this.label2.TabIndex = 15;
            this.label2.Text = "Does your spouse elect to use their Federal PIN as their signature on their Arizo" +
    "na return?";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.rdbSpouseFederalPIN_No);
            this.panel6.Controls.Add(this.rdbSpouseFederalPIN_Yes);
            this.panel6.Location = new System.Drawing.Point(436, 300);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(117, 30);
            this.panel6.TabIndex = 7;
            // 
            // rdbSpouseFederalPIN_Yes
            // 
            this.rdbSpouseFederalPIN_Yes.AutoSize = true;
            this.rdbSpouseFederalPIN_Yes.Location = new System.Drawing.Point(3, 3);
            this.rdbSpouseFederalPIN_Yes.Name = "rdbSpouseFederalPIN_Yes";
            this.rdbSpouseFederalPIN_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdbSpouseFederalPIN_Yes.TabIndex = 0;
            this.rdbSpouseFederalPIN_Yes.TabStop = true;
            this.rdbSpouseFederalPIN_Yes.Text = "Yes";
            this.rdbSpouseFederalPIN_Yes.UseVisualStyleBackColor = true;
            // 
            // AmountClaimed
            // 
            this.AmountClaimed.Location = new System.Drawing.Point(436, 198);
            this.AmountClaimed.MaxLength = 10;
            this.AmountClaimed.Name = "AmountClaimed";
            this.AmountClaimed.Size = new System.Drawing.Size(116, 23);
            this.AmountClaimed.TabIndex = 16;
            this.AmountClaimed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AZ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = SCREEN_KEY;
            this.Size = new System.Drawing.Size(619, 402);
            this.Title = "Arizona State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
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

        #endregion

        private System.Windows.Forms.Label lblMarriedFilingHoH;
        private System.Windows.Forms.Label lblAmountClaimed;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbExciseTaxCreditNo;
        private System.Windows.Forms.RadioButton rbExciseTaxCreditYes;
        private System.Windows.Forms.Label lblIncreasedExciseTaxCredit;
        private System.Windows.Forms.Label lblMFSSpouseOneDep;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbMFSOneDepNo;
        private System.Windows.Forms.RadioButton rbMFSOneDepYes;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbMarriedHoHYes;
        private System.Windows.Forms.RadioButton rbMarriedFillingHoHNo;
        private System.Windows.Forms.CheckBox ckbSpouseItemized;
        private System.Windows.Forms.Label lblElectronicallyFile;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rbElectronicallyFileNo;
        private System.Windows.Forms.RadioButton rbElectronicallyFileYes;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdbFederalPIN_No;
        private System.Windows.Forms.RadioButton rdbFederalPIN_Yes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton rdbSpouseFederalPIN_No;
        private System.Windows.Forms.RadioButton rdbSpouseFederalPIN_Yes;
        private System.Windows.Forms.TextBox AmountClaimed;
    }
}
