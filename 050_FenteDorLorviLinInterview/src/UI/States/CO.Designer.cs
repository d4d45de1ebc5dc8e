namespace FenteDor.LorviLin.Interview.UI.States
{
    partial class CO
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelEfileReturn;
        private System.Windows.Forms.RadioButton rdoBtnEfile_No;
        private System.Windows.Forms.RadioButton rdoBtnEfile_Yes;
        private System.Windows.Forms.Label lblDoYouWantToEfile;
        private System.Windows.Forms.GroupBox groupEfile;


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
            this.lblDoYouWantToEfile = new System.Windows.Forms.Label();
            this.panelEfileReturn = new System.Windows.Forms.Panel();
            this.rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
            this.rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            this.groupEfile = new System.Windows.Forms.GroupBox();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panelEfileReturn.SuspendLayout();
            this.groupEfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(173, 18);
            this.lblTitle.Text = "Colorado State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 138);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.groupEfile);
            this.dataPanel.Size = new System.Drawing.Size(459, 113);
            this.dataPanel.Controls.SetChildIndex(this.groupEfile, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 138);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(465, 119);
            // 
            // lblDoYouWantToEfile
            // 
            this.lblDoYouWantToEfile.AutoSize = true;
            this.lblDoYouWantToEfile.Location = new System.Drawing.Point(3, 17);
            this.lblDoYouWantToEfile.Name = "lblDoYouWantToEfile";
            this.lblDoYouWantToEfile.Size = new System.Drawing.Size(286, 17);
            this.lblDoYouWantToEfile.TabIndex = 1;
            this.lblDoYouWantToEfile.Text = "Do you want to electronically file this return?";
            // 
            // panelEfileReturn
            // 
            this.panelEfileReturn.Controls.Add(this.rdoBtnEfile_No);
            this.panelEfileReturn.Controls.Add(this.rdoBtnEfile_Yes);
            this.panelEfileReturn.Location = new System.Drawing.Point(311, 11);
            this.panelEfileReturn.Name = "panelEfileReturn";
            this.panelEfileReturn.Size = new System.Drawing.Size(106, 34);
            this.panelEfileReturn.TabIndex = 0;
            // 
            // rdoBtnEfile_No
            // 
            this.rdoBtnEfile_No.AutoSize = true;
            this.rdoBtnEfile_No.Location = new System.Drawing.Point(61, 7);
            this.rdoBtnEfile_No.Name = "rdoBtnEfile_No";
            this.rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            this.rdoBtnEfile_No.TabIndex = 1;
            this.rdoBtnEfile_No.TabStop = true;
            this.rdoBtnEfile_No.Text = "No";
            this.rdoBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // rdoBtnEfile_Yes
            // 
            this.rdoBtnEfile_Yes.AutoSize = true;
            this.rdoBtnEfile_Yes.Location = new System.Drawing.Point(4, 7);
            this.rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
            this.rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            this.rdoBtnEfile_Yes.TabIndex = 0;
            this.rdoBtnEfile_Yes.TabStop = true;
            this.rdoBtnEfile_Yes.Text = "Yes";
            this.rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // groupEfile
            // 
            this.groupEfile.Controls.Add(this.panelEfileReturn);
            this.groupEfile.Controls.Add(this.lblDoYouWantToEfile);
            this.groupEfile.Location = new System.Drawing.Point(21, 37);
            this.groupEfile.Name = "groupEfile";
            this.groupEfile.Size = new System.Drawing.Size(423, 51);
            this.groupEfile.TabIndex = 0;
            this.groupEfile.TabStop = false;
            // 
            // CO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CO";
            this.Size = new System.Drawing.Size(495, 169);
            this.Title = "Colorado State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panelEfileReturn.ResumeLayout(false);
            this.panelEfileReturn.PerformLayout();
            this.groupEfile.ResumeLayout(false);
            this.groupEfile.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
