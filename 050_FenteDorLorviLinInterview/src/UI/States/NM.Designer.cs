namespace FenteDor.LorviLin.Interview.UI.States
{
	partial class NM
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
            group0DEIPQuestions = new System.Windows.Forms.GroupBox();
            panelEfileReturn = new System.Windows.Forms.Panel();
            rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
            rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            lblDoYouWantToEfile = new System.Windows.Forms.Label();
            dataPanel.SuspendLayout();
            panelContents.SuspendLayout();
            group0DEIPQuestions.SuspendLayout();
            panelEfileReturn.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.Size = new System.Drawing.Size(193, 18);
            lblTitle.Text = "New Mexico State Interview:";
            // 
            // btnNext
            // 
            btnNext.Location = new System.Drawing.Point(96, 158);
            // 
            // dataPanel
            // 
            dataPanel.AutoSize = false;
            dataPanel.Controls.Add(group0DEIPQuestions);
            dataPanel.Size = new System.Drawing.Size(460, 133);
            dataPanel.Controls.SetChildIndex(lblTitle, 0);
            dataPanel.Controls.SetChildIndex(group0DEIPQuestions, 0);
            // 
            // btnPrevious
            // 
            btnPrevious.Location = new System.Drawing.Point(15, 158);
            // 
            // panelContents
            // 
            panelContents.AutoSize = false;
            panelContents.Size = new System.Drawing.Size(466, 139);
            // 
            // group0DEIPQuestions
            // 
            group0DEIPQuestions.Controls.Add(panelEfileReturn);
            group0DEIPQuestions.Controls.Add(lblDoYouWantToEfile);
            group0DEIPQuestions.Location = new System.Drawing.Point(15, 47);
            group0DEIPQuestions.Name = "group0DEIPQuestions";
            group0DEIPQuestions.Size = new System.Drawing.Size(423, 51);
            group0DEIPQuestions.TabIndex = 0;
            group0DEIPQuestions.TabStop = false;
            // 
            // panelEfileReturn
            // 
            panelEfileReturn.Controls.Add(rdoBtnEfile_No);
            panelEfileReturn.Controls.Add(rdoBtnEfile_Yes);
            panelEfileReturn.Location = new System.Drawing.Point(307, 11);
            panelEfileReturn.Name = "panelEfileReturn";
            panelEfileReturn.Size = new System.Drawing.Size(106, 34);
            panelEfileReturn.TabIndex = 0;
            // 
            // rdoBtnEfile_No
            // 
            rdoBtnEfile_No.AutoSize = true;
            rdoBtnEfile_No.Location = new System.Drawing.Point(59, 8);
            rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            rdoBtnEfile_No.TabIndex = 1;
            rdoBtnEfile_No.TabStop = true;
            rdoBtnEfile_No.Text = "No";
            rdoBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // rdoBtnEfile_Yes
            // 
            rdoBtnEfile_Yes.AutoSize = true;
            rdoBtnEfile_Yes.Location = new System.Drawing.Point(4, 8);
            rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
            rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            rdoBtnEfile_Yes.TabIndex = 0;
            rdoBtnEfile_Yes.TabStop = true;
            rdoBtnEfile_Yes.Text = "Yes";
            rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // lblDoYouWantToEfile
            // 
            lblDoYouWantToEfile.AutoSize = true;
            lblDoYouWantToEfile.Location = new System.Drawing.Point(8, 22);
            lblDoYouWantToEfile.Name = "lblDoYouWantToEfile";
            lblDoYouWantToEfile.Size = new System.Drawing.Size(286, 17);
            lblDoYouWantToEfile.TabIndex = 1;
            lblDoYouWantToEfile.Text = "Do you want to electronically file this return?";
            // 
            // NM
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = SCREEN_KEY;
            Size = new System.Drawing.Size(498, 191);
            Title = "New Mexico State Interview:";
            dataPanel.ResumeLayout(false);
            dataPanel.PerformLayout();
            panelContents.ResumeLayout(false);
            group0DEIPQuestions.ResumeLayout(false);
            group0DEIPQuestions.PerformLayout();
            panelEfileReturn.ResumeLayout(false);
            panelEfileReturn.PerformLayout();
            ResumeLayout(false);

        }
			private System.Windows.Forms.GroupBox group0DEIPQuestions;
			private System.Windows.Forms.Label lblDoYouWantToEfile;
			private System.Windows.Forms.Panel panelEfileReturn;
			private System.Windows.Forms.RadioButton rdoBtnEfile_No;
			private System.Windows.Forms.RadioButton rdoBtnEfile_Yes;
		#endregion
	}
}
