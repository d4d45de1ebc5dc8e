namespace FenteDor.LorviLin.Interview.UI.States
{
	partial class NE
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

		#region Windows Forms Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            group0NEIPQuestions = new System.Windows.Forms.GroupBox();
            chkMilitaryDuty = new System.Windows.Forms.CheckBox();
            rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
            rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            lblEfileReturn = new System.Windows.Forms.Label();
            txtHighSchool = new System.Windows.Forms.TextBox();
            lblCountyCode = new System.Windows.Forms.Label();
            dataPanel.SuspendLayout();
            panelContents.SuspendLayout();
            group0NEIPQuestions.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.Size = new System.Drawing.Size(175, 18);
            lblTitle.Text = "Nebraska State Interview:";
            // 
            // btnNext
            // 
            btnNext.Location = new System.Drawing.Point(96, 225);
            // 
            // dataPanel
            // 
            dataPanel.AutoSize = false;
            dataPanel.Controls.Add(group0NEIPQuestions);
            dataPanel.Size = new System.Drawing.Size(557, 200);
            dataPanel.Controls.SetChildIndex(lblTitle, 0);
            dataPanel.Controls.SetChildIndex(group0NEIPQuestions, 0);
            // 
            // btnPrevious
            // 
            btnPrevious.Location = new System.Drawing.Point(15, 225);
            // 
            // panelContents
            // 
            panelContents.AutoSize = false;
            panelContents.Size = new System.Drawing.Size(563, 206);
            // 
            // group0NEIPQuestions
            // 
            group0NEIPQuestions.Controls.Add(chkMilitaryDuty);
            group0NEIPQuestions.Controls.Add(rdoBtnEfile_No);
            group0NEIPQuestions.Controls.Add(rdoBtnEfile_Yes);
            group0NEIPQuestions.Controls.Add(lblEfileReturn);
            group0NEIPQuestions.Controls.Add(txtHighSchool);
            group0NEIPQuestions.Controls.Add(lblCountyCode);
            group0NEIPQuestions.Location = new System.Drawing.Point(11, 33);
            group0NEIPQuestions.Name = "group0NEIPQuestions";
            group0NEIPQuestions.Size = new System.Drawing.Size(529, 146);
            group0NEIPQuestions.TabIndex = 0;
            group0NEIPQuestions.TabStop = false;
            // 
            // chkMilitaryDuty
            // 
            chkMilitaryDuty.Location = new System.Drawing.Point(14, 59);
            chkMilitaryDuty.Name = "chkMilitaryDuty";
            chkMilitaryDuty.Size = new System.Drawing.Size(500, 46);
            chkMilitaryDuty.TabIndex = 1;
            chkMilitaryDuty.Text = "Check here if you or your spouse were on active military duty status at any time during the tax season.";
            chkMilitaryDuty.UseVisualStyleBackColor = true;
            // 
            // rdoBtnEfile_No
            // 
            rdoBtnEfile_No.AutoSize = true;
            rdoBtnEfile_No.Location = new System.Drawing.Point(359, 107);
            rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            rdoBtnEfile_No.TabIndex = 3;
            rdoBtnEfile_No.TabStop = true;
            rdoBtnEfile_No.Text = "No";
            rdoBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // rdoBtnEfile_Yes
            // 
            rdoBtnEfile_Yes.AutoSize = true;
            rdoBtnEfile_Yes.Location = new System.Drawing.Point(303, 107);
            rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
            rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            rdoBtnEfile_Yes.TabIndex = 2;
            rdoBtnEfile_Yes.TabStop = true;
            rdoBtnEfile_Yes.Text = "Yes";
            rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // lblEfileReturn
            // 
            lblEfileReturn.AutoSize = true;
            lblEfileReturn.Location = new System.Drawing.Point(11, 108);
            lblEfileReturn.Name = "lblEfileReturn";
            lblEfileReturn.Size = new System.Drawing.Size(286, 17);
            lblEfileReturn.TabIndex = 13;
            lblEfileReturn.Text = "Do you want to electronically file this return?";
            // 
            // txtHighSchool
            // 
            txtHighSchool.Location = new System.Drawing.Point(432, 30);
            txtHighSchool.MaxLength = 7;
            txtHighSchool.Name = "txtHighSchool";
            txtHighSchool.Size = new System.Drawing.Size(82, 23);
            txtHighSchool.TabIndex = 0;
            // 
            // lblCountyCode
            // 
            lblCountyCode.Location = new System.Drawing.Point(11, 27);
            lblCountyCode.Name = "lblCountyCode";
            lblCountyCode.Size = new System.Drawing.Size(415, 28);
            lblCountyCode.TabIndex = 0;
            lblCountyCode.Text = "Enter your high school district code as of the end of the tax year:";
            lblCountyCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NE
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = SCREEN_KEY;
            Size = new System.Drawing.Size(589, 258);
            Title = "Nebraska State Interview:";
            dataPanel.ResumeLayout(false);
            dataPanel.PerformLayout();
            panelContents.ResumeLayout(false);
            group0NEIPQuestions.ResumeLayout(false);
            group0NEIPQuestions.PerformLayout();
            ResumeLayout(false);

        }
			private System.Windows.Forms.GroupBox group0NEIPQuestions;
			private System.Windows.Forms.RadioButton rdoBtnEfile_No;
			private System.Windows.Forms.RadioButton rdoBtnEfile_Yes;
			private System.Windows.Forms.Label lblEfileReturn;
			private System.Windows.Forms.TextBox txtHighSchool;
			private System.Windows.Forms.Label lblCountyCode;
			private System.Windows.Forms.CheckBox chkMilitaryDuty;
		#endregion
	}
}
