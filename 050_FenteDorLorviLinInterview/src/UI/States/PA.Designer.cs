namespace FenteDor.LorviLin.Interview.UI.States
    {
    partial class PA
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
            panel1 = new System.Windows.Forms.Panel();
            txtBxSchoolCode = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            rdBtFileReturnNo = new System.Windows.Forms.RadioButton();
            rdFileReturnYes = new System.Windows.Forms.RadioButton();
            label2 = new System.Windows.Forms.Label();
            dataPanel.SuspendLayout();
            panelContents.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.Size = new System.Drawing.Size(197, 18);
            lblTitle.Text = "Pennsylvania State Interview:";
            // 
            // btnNext
            // 
            btnNext.Location = new System.Drawing.Point(96, 226);
            // 
            // dataPanel
            // 
            dataPanel.AutoSize = false;
            dataPanel.Controls.Add(panel2);
            dataPanel.Controls.Add(panel1);
            dataPanel.Size = new System.Drawing.Size(525, 201);
            dataPanel.Controls.SetChildIndex(panel1, 0);
            dataPanel.Controls.SetChildIndex(lblTitle, 0);
            dataPanel.Controls.SetChildIndex(panel2, 0);
            // 
            // btnPrevious
            // 
            btnPrevious.Location = new System.Drawing.Point(15, 226);
            // 
            // panelContents
            // 
            panelContents.AutoSize = false;
            panelContents.Size = new System.Drawing.Size(530, 207);
            // 
            // panel1
            // 
            panel1.Controls.Add(txtBxSchoolCode);
            panel1.Controls.Add(label1);
            panel1.Location = new System.Drawing.Point(27, 46);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(465, 63);
            panel1.TabIndex = 0;
            // 
            // txtBxSchoolCode
            // 
            txtBxSchoolCode.Location = new System.Drawing.Point(291, 25);
            txtBxSchoolCode.MaxLength = 31;
            txtBxSchoolCode.Name = "txtBxSchoolCode";
            txtBxSchoolCode.Size = new System.Drawing.Size(150, 23);
            txtBxSchoolCode.TabIndex = 0;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(14, 10);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(271, 38);
            label1.TabIndex = 0;
            label1.Text = "Enter your school code and district as of December 31 of the tax year:";
            // 
            // panel2
            // 
            panel2.Controls.Add(rdBtFileReturnNo);
            panel2.Controls.Add(rdFileReturnYes);
            panel2.Controls.Add(label2);
            panel2.Location = new System.Drawing.Point(27, 129);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(465, 38);
            panel2.TabIndex = 1;
            // 
            // rdBtFileReturnNo
            // 
            rdBtFileReturnNo.AutoSize = true;
            rdBtFileReturnNo.Location = new System.Drawing.Point(362, 8);
            rdBtFileReturnNo.Name = "rdBtFileReturnNo";
            rdBtFileReturnNo.Size = new System.Drawing.Size(44, 21);
            rdBtFileReturnNo.TabIndex = 1;
            rdBtFileReturnNo.TabStop = true;
            rdBtFileReturnNo.Text = "No";
            rdBtFileReturnNo.UseVisualStyleBackColor = true;
            // 
            // rdFileReturnYes
            // 
            rdFileReturnYes.AutoSize = true;
            rdFileReturnYes.Location = new System.Drawing.Point(306, 8);
            rdFileReturnYes.Name = "rdFileReturnYes";
            rdFileReturnYes.Size = new System.Drawing.Size(50, 21);
            rdFileReturnYes.TabIndex = 0;
            rdFileReturnYes.TabStop = true;
            rdFileReturnYes.Text = "Yes";
            rdFileReturnYes.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(14, 10);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(286, 17);
            label2.TabIndex = 0;
            label2.Text = "Do you want to electronically file this return?";
            // 
            // PA
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = SCREEN_KEY;
            Size = new System.Drawing.Size(556, 259);
            Title = "Pennsylvania State Interview:";
            dataPanel.ResumeLayout(false);
            dataPanel.PerformLayout();
            panelContents.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            }
        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdBtFileReturnNo;
        private System.Windows.Forms.RadioButton rdFileReturnYes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtBxSchoolCode;
        private System.Windows.Forms.Label label1;
        }
    }
