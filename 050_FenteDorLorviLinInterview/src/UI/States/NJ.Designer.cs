namespace FenteDor.LorviLin.Interview.UI.States
{
	partial class NJ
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
            group0NJIPQuestions = new System.Windows.Forms.GroupBox();
            txtPropertyTaxes = new System.Windows.Forms.TextBox();
            txtRentPaid = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
            rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            lblSchoolDistNumber = new System.Windows.Forms.Label();
            lblEfileReturn = new System.Windows.Forms.Label();
            chkFilingSeparately = new System.Windows.Forms.CheckBox();
            chkNameHasChanged = new System.Windows.Forms.CheckBox();
            txtCountyCode = new System.Windows.Forms.TextBox();
            chkNoMailNextYear = new System.Windows.Forms.CheckBox();
            lblCountyCode = new System.Windows.Forms.Label();
            dataPanel.SuspendLayout();
            panelContents.SuspendLayout();
            group0NJIPQuestions.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.Size = new System.Drawing.Size(189, 18);
            lblTitle.Text = "New Jersey State Interview:";
            // 
            // btnNext
            // 
            btnNext.Location = new System.Drawing.Point(96, 344);
            // 
            // dataPanel
            // 
            dataPanel.AutoSize = false;
            dataPanel.Controls.Add(group0NJIPQuestions);
            dataPanel.Size = new System.Drawing.Size(516, 318);
            dataPanel.Controls.SetChildIndex(lblTitle, 0);
            dataPanel.Controls.SetChildIndex(group0NJIPQuestions, 0);
            // 
            // btnPrevious
            // 
            btnPrevious.Location = new System.Drawing.Point(15, 344);
            // 
            // panelContents
            // 
            panelContents.AutoSize = false;
            panelContents.Size = new System.Drawing.Size(521, 325);
            // 
            // group0NJIPQuestions
            // 
            group0NJIPQuestions.Controls.Add(txtPropertyTaxes);
            group0NJIPQuestions.Controls.Add(txtRentPaid);
            group0NJIPQuestions.Controls.Add(label1);
            group0NJIPQuestions.Controls.Add(rdoBtnEfile_No);
            group0NJIPQuestions.Controls.Add(rdoBtnEfile_Yes);
            group0NJIPQuestions.Controls.Add(lblSchoolDistNumber);
            group0NJIPQuestions.Controls.Add(lblEfileReturn);
            group0NJIPQuestions.Controls.Add(chkFilingSeparately);
            group0NJIPQuestions.Controls.Add(chkNameHasChanged);
            group0NJIPQuestions.Controls.Add(txtCountyCode);
            group0NJIPQuestions.Controls.Add(chkNoMailNextYear);
            group0NJIPQuestions.Controls.Add(lblCountyCode);
            group0NJIPQuestions.Location = new System.Drawing.Point(5, 37);
            group0NJIPQuestions.Name = "group0NJIPQuestions";
            group0NJIPQuestions.Size = new System.Drawing.Size(486, 271);
            group0NJIPQuestions.TabIndex = 0;
            group0NJIPQuestions.TabStop = false;
            // 
            // txtPropertyTaxes
            // 
            txtPropertyTaxes.Location = new System.Drawing.Point(371, 200);
            txtPropertyTaxes.MaxLength = 10;
            txtPropertyTaxes.Name = "txtPropertyTaxes";
            txtPropertyTaxes.Size = new System.Drawing.Size(100, 23);
            txtPropertyTaxes.TabIndex = 5;
            txtPropertyTaxes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtRentPaid
            // 
            txtRentPaid.Location = new System.Drawing.Point(370, 163);
            txtRentPaid.MaxLength = 10;
            txtRentPaid.Name = "txtRentPaid";
            txtRentPaid.Size = new System.Drawing.Size(100, 23);
            txtRentPaid.TabIndex = 4;
            txtRentPaid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(11, 203);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(354, 22);
            label1.TabIndex = 34;
            label1.Text = "Enter any property taxes you paid during the tax year:";
            // 
            // rdoBtnEfile_No
            // 
            rdoBtnEfile_No.AutoSize = true;
            rdoBtnEfile_No.Location = new System.Drawing.Point(370, 234);
            rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            rdoBtnEfile_No.TabIndex = 7;
            rdoBtnEfile_No.TabStop = true;
            rdoBtnEfile_No.Text = "No";
            rdoBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // rdoBtnEfile_Yes
            // 
            rdoBtnEfile_Yes.AutoSize = true;
            rdoBtnEfile_Yes.Location = new System.Drawing.Point(315, 234);
            rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
            rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            rdoBtnEfile_Yes.TabIndex = 6;
            rdoBtnEfile_Yes.TabStop = true;
            rdoBtnEfile_Yes.Text = "Yes";
            rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // lblSchoolDistNumber
            // 
            lblSchoolDistNumber.Location = new System.Drawing.Point(11, 166);
            lblSchoolDistNumber.Name = "lblSchoolDistNumber";
            lblSchoolDistNumber.Size = new System.Drawing.Size(299, 22);
            lblSchoolDistNumber.TabIndex = 32;
            lblSchoolDistNumber.Text = "Enter any rent you paid during the tax year:";
            // 
            // lblEfileReturn
            // 
            lblEfileReturn.AutoSize = true;
            lblEfileReturn.Location = new System.Drawing.Point(11, 235);
            lblEfileReturn.Name = "lblEfileReturn";
            lblEfileReturn.Size = new System.Drawing.Size(286, 17);
            lblEfileReturn.TabIndex = 13;
            lblEfileReturn.Text = "Do you want to electronically file this return?";
            // 
            // chkFilingSeparately
            // 
            chkFilingSeparately.Location = new System.Drawing.Point(14, 76);
            chkFilingSeparately.Name = "chkFilingSeparately";
            chkFilingSeparately.Size = new System.Drawing.Size(441, 49);
            chkFilingSeparately.TabIndex = 2;
            chkFilingSeparately.Text = "Check here if your filing status is married filing separately and you and your spouse maintain the same principal residence.";
            chkFilingSeparately.UseVisualStyleBackColor = true;
            // 
            // chkNameHasChanged
            // 
            chkNameHasChanged.AutoSize = true;
            chkNameHasChanged.Location = new System.Drawing.Point(14, 49);
            chkNameHasChanged.Name = "chkNameHasChanged";
            chkNameHasChanged.Size = new System.Drawing.Size(418, 21);
            chkNameHasChanged.TabIndex = 1;
            chkNameHasChanged.Text = "Check here if your name has changed since last year’s return.";
            chkNameHasChanged.UseVisualStyleBackColor = true;
            // 
            // txtCountyCode
            // 
            txtCountyCode.Location = new System.Drawing.Point(402, 125);
            txtCountyCode.MaxLength = 4;
            txtCountyCode.Name = "txtCountyCode";
            txtCountyCode.Size = new System.Drawing.Size(68, 23);
            txtCountyCode.TabIndex = 3;
            txtCountyCode.Text = " ";
            // 
            // chkNoMailNextYear
            // 
            chkNoMailNextYear.AutoSize = true;
            chkNoMailNextYear.Location = new System.Drawing.Point(14, 22);
            chkNoMailNextYear.Name = "chkNoMailNextYear";
            chkNoMailNextYear.Size = new System.Drawing.Size(412, 21);
            chkNoMailNextYear.TabIndex = 0;
            chkNoMailNextYear.Text = "If you do not need forms mailed to you next year, check here.";
            chkNoMailNextYear.UseVisualStyleBackColor = true;
            // 
            // lblCountyCode
            // 
            lblCountyCode.Location = new System.Drawing.Point(11, 128);
            lblCountyCode.Name = "lblCountyCode";
            lblCountyCode.Size = new System.Drawing.Size(244, 28);
            lblCountyCode.TabIndex = 0;
            lblCountyCode.Text = "Enter your county/municipality code:";
            // 
            // NJ
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = SCREEN_KEY;
            Size = new System.Drawing.Size(553, 377);
            Title = "New Jersey State Interview:";
            dataPanel.ResumeLayout(false);
            dataPanel.PerformLayout();
            panelContents.ResumeLayout(false);
            group0NJIPQuestions.ResumeLayout(false);
            group0NJIPQuestions.PerformLayout();
            ResumeLayout(false);

        }
			private System.Windows.Forms.GroupBox group0NJIPQuestions;
			private System.Windows.Forms.CheckBox chkNoMailNextYear;
			private System.Windows.Forms.RadioButton rdoBtnEfile_No;
			private System.Windows.Forms.RadioButton rdoBtnEfile_Yes;
			private System.Windows.Forms.Label lblEfileReturn;
			private System.Windows.Forms.TextBox txtCountyCode;
			private System.Windows.Forms.Label lblCountyCode;
			private System.Windows.Forms.CheckBox chkNameHasChanged;
			private System.Windows.Forms.CheckBox chkFilingSeparately;
			private System.Windows.Forms.Label lblSchoolDistNumber;
			private System.Windows.Forms.Label label1;
			private System.Windows.Forms.TextBox txtRentPaid;
			private System.Windows.Forms.TextBox txtPropertyTaxes;
		#endregion
	}
}
