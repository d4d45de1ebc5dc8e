namespace FenteDor.LorviLin.Interview.UI.States
{
    partial class KY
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdobtnEfile_Yes = new System.Windows.Forms.RadioButton();
            this.rdobtnEfile_No = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdbSpNationalGuardMember_No = new System.Windows.Forms.RadioButton();
            this.rdbSpNationalGuardMember_Yes = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdbTpNationalGuardMember_Yes = new System.Windows.Forms.RadioButton();
            this.rdbTpNationalGuardMember_No = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDoYouWantToEfile = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(172, 18);
            this.lblTitle.Text = "Kentucky State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 247);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.groupBox1);
            this.dataPanel.Size = new System.Drawing.Size(539, 222);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.groupBox1, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 247);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(544, 228);
            this.panelContents.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lblDoYouWantToEfile);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(14, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(510, 152);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdobtnEfile_Yes);
            this.panel1.Controls.Add(this.rdobtnEfile_No);
            this.panel1.Location = new System.Drawing.Point(380, 113);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(115, 30);
            this.panel1.TabIndex = 2;
            // 
            // rdobtnEfile_Yes
            // 
            this.rdobtnEfile_Yes.AutoSize = true;
            this.rdobtnEfile_Yes.Location = new System.Drawing.Point(3, 4);
            this.rdobtnEfile_Yes.Name = "rdobtnEfile_Yes";
            this.rdobtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdobtnEfile_Yes.TabIndex = 0;
            this.rdobtnEfile_Yes.TabStop = true;
            this.rdobtnEfile_Yes.Text = "Yes";
            this.rdobtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // rdobtnEfile_No
            // 
            this.rdobtnEfile_No.AutoSize = true;
            this.rdobtnEfile_No.Location = new System.Drawing.Point(60, 4);
            this.rdobtnEfile_No.Name = "rdobtnEfile_No";
            this.rdobtnEfile_No.Size = new System.Drawing.Size(44, 21);
            this.rdobtnEfile_No.TabIndex = 1;
            this.rdobtnEfile_No.TabStop = true;
            this.rdobtnEfile_No.Text = "No";
            this.rdobtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdbSpNationalGuardMember_No);
            this.panel3.Controls.Add(this.rdbSpNationalGuardMember_Yes);
            this.panel3.Location = new System.Drawing.Point(380, 67);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(115, 30);
            this.panel3.TabIndex = 1;
            // 
            // rdbSpNationalGuardMember_No
            // 
            this.rdbSpNationalGuardMember_No.AutoSize = true;
            this.rdbSpNationalGuardMember_No.Location = new System.Drawing.Point(60, 5);
            this.rdbSpNationalGuardMember_No.Name = "rdbSpNationalGuardMember_No";
            this.rdbSpNationalGuardMember_No.Size = new System.Drawing.Size(44, 21);
            this.rdbSpNationalGuardMember_No.TabIndex = 1;
            this.rdbSpNationalGuardMember_No.TabStop = true;
            this.rdbSpNationalGuardMember_No.Text = "No";
            this.rdbSpNationalGuardMember_No.UseVisualStyleBackColor = true;
            // 
            // rdbSpNationalGuardMember_Yes
            // 
            this.rdbSpNationalGuardMember_Yes.AutoSize = true;
            this.rdbSpNationalGuardMember_Yes.Location = new System.Drawing.Point(3, 5);
            this.rdbSpNationalGuardMember_Yes.Name = "rdbSpNationalGuardMember_Yes";
            this.rdbSpNationalGuardMember_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdbSpNationalGuardMember_Yes.TabIndex = 0;
            this.rdbSpNationalGuardMember_Yes.TabStop = true;
            this.rdbSpNationalGuardMember_Yes.Text = "Yes";
            this.rdbSpNationalGuardMember_Yes.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdbTpNationalGuardMember_Yes);
            this.panel2.Controls.Add(this.rdbTpNationalGuardMember_No);
            this.panel2.Location = new System.Drawing.Point(380, 27);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(115, 30);
            this.panel2.TabIndex = 0;
            this.panel2.TabStop = true;
            // 
            // rdbTpNationalGuardMember_Yes
            // 
            this.rdbTpNationalGuardMember_Yes.AutoSize = true;
            this.rdbTpNationalGuardMember_Yes.Location = new System.Drawing.Point(3, 5);
            this.rdbTpNationalGuardMember_Yes.Name = "rdbTpNationalGuardMember_Yes";
            this.rdbTpNationalGuardMember_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdbTpNationalGuardMember_Yes.TabIndex = 0;
            this.rdbTpNationalGuardMember_Yes.TabStop = true;
            this.rdbTpNationalGuardMember_Yes.Text = "Yes";
            this.rdbTpNationalGuardMember_Yes.UseVisualStyleBackColor = true;
            // 
            // rdbTpNationalGuardMember_No
            // 
            this.rdbTpNationalGuardMember_No.AutoSize = true;
            this.rdbTpNationalGuardMember_No.Location = new System.Drawing.Point(60, 5);
            this.rdbTpNationalGuardMember_No.Name = "rdbTpNationalGuardMember_No";
            this.rdbTpNationalGuardMember_No.Size = new System.Drawing.Size(44, 21);
            this.rdbTpNationalGuardMember_No.TabIndex = 1;
            this.rdbTpNationalGuardMember_No.TabStop = true;
            this.rdbTpNationalGuardMember_No.Text = "No";
            this.rdbTpNationalGuardMember_No.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(364, 37);
            this.label2.TabIndex = 12;
            this.label2.Text = "Was your spouse a member of the Kentucky National Guard on December 31 of the tax year?";
            // 
            // lblDoYouWantToEfile
            // 
            this.lblDoYouWantToEfile.AutoSize = true;
            this.lblDoYouWantToEfile.Location = new System.Drawing.Point(15, 114);
            this.lblDoYouWantToEfile.Name = "lblDoYouWantToEfile";
            this.lblDoYouWantToEfile.Size = new System.Drawing.Size(286, 17);
            this.lblDoYouWantToEfile.TabIndex = 6;
            this.lblDoYouWantToEfile.Text = "Do you want to electronically file this return?";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(361, 37);
            this.label1.TabIndex = 9;
            this.label1.Text = "Were you a member of the Kentucky National Guard on December 31 of the tax year?";
            // 
            // KY
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "KY";
            this.Size = new System.Drawing.Size(574, 280);
            this.Title = "Kentucky State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdobtnEfile_No;
        private System.Windows.Forms.Label lblDoYouWantToEfile;
        private System.Windows.Forms.RadioButton rdobtnEfile_Yes;
        private System.Windows.Forms.RadioButton rdbTpNationalGuardMember_No;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdbTpNationalGuardMember_Yes;
        private System.Windows.Forms.RadioButton rdbSpNationalGuardMember_No;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdbSpNationalGuardMember_Yes;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
    }
}
