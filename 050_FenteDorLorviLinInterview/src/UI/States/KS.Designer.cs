namespace FenteDor.LorviLin.Interview.UI.States
{
    partial class KS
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
            this.rdoBtn_No = new System.Windows.Forms.RadioButton();
            this.rdoBtn_Yes = new System.Windows.Forms.RadioButton();
            this.lblDoYouWantToEfile = new System.Windows.Forms.Label();
            this.group0KSIPQuestions = new System.Windows.Forms.GroupBox();
            this.txtSchoolDistNumber = new System.Windows.Forms.TextBox();
            this.lblSchoolDistNumber = new System.Windows.Forms.Label();
            this.chkNameOrAddressChanged = new System.Windows.Forms.CheckBox();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.group0KSIPQuestions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(161, 18);
            this.lblTitle.Text = "Kansas State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 213);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.group0KSIPQuestions);
            this.dataPanel.Size = new System.Drawing.Size(559, 189);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.group0KSIPQuestions, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 213);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(565, 194);
            // 
            // rdoBtn_No
            // 
            this.rdoBtn_No.AutoSize = true;
            this.rdoBtn_No.Location = new System.Drawing.Point(483, 83);
            this.rdoBtn_No.Name = "rdoBtn_No";
            this.rdoBtn_No.Size = new System.Drawing.Size(44, 21);
            this.rdoBtn_No.TabIndex = 3;
            this.rdoBtn_No.TabStop = true;
            this.rdoBtn_No.Text = "No";
            this.rdoBtn_No.UseVisualStyleBackColor = true;
            // 
            // rdoBtn_Yes
            // 
            this.rdoBtn_Yes.AutoSize = true;
            this.rdoBtn_Yes.Location = new System.Drawing.Point(427, 83);
            this.rdoBtn_Yes.Name = "rdoBtn_Yes";
            this.rdoBtn_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdoBtn_Yes.TabIndex = 2;
            this.rdoBtn_Yes.TabStop = true;
            this.rdoBtn_Yes.Text = "Yes";
            this.rdoBtn_Yes.UseVisualStyleBackColor = true;
            // 
            // lblDoYouWantToEfile
            // 
            this.lblDoYouWantToEfile.AutoSize = true;
            this.lblDoYouWantToEfile.Location = new System.Drawing.Point(15, 87);
            this.lblDoYouWantToEfile.Name = "lblDoYouWantToEfile";
            this.lblDoYouWantToEfile.Size = new System.Drawing.Size(286, 17);
            this.lblDoYouWantToEfile.TabIndex = 11;
            this.lblDoYouWantToEfile.Text = "Do you want to electronically file this return?";
            // 
            // group0KSIPQuestions
            // 
            this.group0KSIPQuestions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.group0KSIPQuestions.Controls.Add(this.txtSchoolDistNumber);
            this.group0KSIPQuestions.Controls.Add(this.rdoBtn_No);
            this.group0KSIPQuestions.Controls.Add(this.lblSchoolDistNumber);
            this.group0KSIPQuestions.Controls.Add(this.chkNameOrAddressChanged);
            this.group0KSIPQuestions.Controls.Add(this.rdoBtn_Yes);
            this.group0KSIPQuestions.Controls.Add(this.lblDoYouWantToEfile);
            this.group0KSIPQuestions.Location = new System.Drawing.Point(9, 47);
            this.group0KSIPQuestions.Name = "group0KSIPQuestions";
            this.group0KSIPQuestions.Size = new System.Drawing.Size(538, 124);
            this.group0KSIPQuestions.TabIndex = 0;
            this.group0KSIPQuestions.TabStop = false;
            // 
            // txtSchoolDistNumber
            // 
            this.txtSchoolDistNumber.Location = new System.Drawing.Point(448, 55);
            this.txtSchoolDistNumber.MaxLength = 6;
            this.txtSchoolDistNumber.Name = "txtSchoolDistNumber";
            this.txtSchoolDistNumber.Size = new System.Drawing.Size(79, 23);
            this.txtSchoolDistNumber.TabIndex = 1;
            // 
            // lblSchoolDistNumber
            // 
            this.lblSchoolDistNumber.Location = new System.Drawing.Point(15, 47);
            this.lblSchoolDistNumber.Name = "lblSchoolDistNumber";
            this.lblSchoolDistNumber.Size = new System.Drawing.Size(427, 40);
            this.lblSchoolDistNumber.TabIndex = 5;
            this.lblSchoolDistNumber.Text = "Enter the school district number, one space, and the two letter county abbreviation:";
            // 
            // chkNameOrAddressChanged
            // 
            this.chkNameOrAddressChanged.AutoSize = true;
            this.chkNameOrAddressChanged.Location = new System.Drawing.Point(19, 23);
            this.chkNameOrAddressChanged.Name = "chkNameOrAddressChanged";
            this.chkNameOrAddressChanged.Size = new System.Drawing.Size(438, 21);
            this.chkNameOrAddressChanged.TabIndex = 0;
            this.chkNameOrAddressChanged.Text = "Check here if your name or address has changed since last year.";
            this.chkNameOrAddressChanged.UseVisualStyleBackColor = true;
            // 
            // KS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "KS";
            this.Size = new System.Drawing.Size(597, 246);
            this.Title = "Kansas State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.group0KSIPQuestions.ResumeLayout(false);
            this.group0KSIPQuestions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox group0KSIPQuestions;
        private System.Windows.Forms.RadioButton rdoBtn_No;
        private System.Windows.Forms.RadioButton rdoBtn_Yes;
        private System.Windows.Forms.Label lblDoYouWantToEfile;
        private System.Windows.Forms.CheckBox chkNameOrAddressChanged;
        private System.Windows.Forms.TextBox txtSchoolDistNumber;
        private System.Windows.Forms.Label lblSchoolDistNumber;
    }
}
