namespace FenteDor.LorviLin.Interview.UI.States
  {
  partial class SC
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
      this.group0SCIPQuestions = new System.Windows.Forms.GroupBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.rdbAuthorizeDiscussThisReturn_Yes = new System.Windows.Forms.RadioButton();
      this.rdbAuthorizeDiscussThisReturn_No = new System.Windows.Forms.RadioButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this.rdoBtnEfile_Yes = new System.Windows.Forms.RadioButton();
      this.rdoBtnEfile_No = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.lblEfileReturn = new System.Windows.Forms.Label();
      this.txtCountyCode = new System.Windows.Forms.TextBox();
      this.lblCountyCode = new System.Windows.Forms.Label();
      this.dataPanel.SuspendLayout();
      this.panelContents.SuspendLayout();
      this.group0SCIPQuestions.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblTitle
      // 
      this.lblTitle.Size = new System.Drawing.Size(209, 18);
      this.lblTitle.Text = "South Carolina State Interview:";
      // 
      // btnNext
      // 
      this.btnNext.Location = new System.Drawing.Point(96, 275);
      // 
      // dataPanel
      // 
      this.dataPanel.AutoSize = false;
      this.dataPanel.Controls.Add(this.group0SCIPQuestions);
      this.dataPanel.Size = new System.Drawing.Size(534, 249);
      this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
      this.dataPanel.Controls.SetChildIndex(this.group0SCIPQuestions, 0);
      // 
      // btnPrevious
      // 
      this.btnPrevious.Location = new System.Drawing.Point(15, 275);
      // 
      // panelContents
      // 
      this.panelContents.AutoSize = false;
      this.panelContents.Size = new System.Drawing.Size(540, 256);
      // 
      // group0SCIPQuestions
      // 
      this.group0SCIPQuestions.Controls.Add(this.panel2);
      this.group0SCIPQuestions.Controls.Add(this.panel1);
      this.group0SCIPQuestions.Controls.Add(this.label1);
      this.group0SCIPQuestions.Controls.Add(this.lblEfileReturn);
      this.group0SCIPQuestions.Controls.Add(this.txtCountyCode);
      this.group0SCIPQuestions.Controls.Add(this.lblCountyCode);
      this.group0SCIPQuestions.Location = new System.Drawing.Point(15, 37);
      this.group0SCIPQuestions.Name = "group0SCIPQuestions";
      this.group0SCIPQuestions.Size = new System.Drawing.Size(491, 192);
      this.group0SCIPQuestions.TabIndex = 0;
      this.group0SCIPQuestions.TabStop = false;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.rdbAuthorizeDiscussThisReturn_Yes);
      this.panel2.Controls.Add(this.rdbAuthorizeDiscussThisReturn_No);
      this.panel2.Location = new System.Drawing.Point(351, 140);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(119, 30);
      this.panel2.TabIndex = 2;
      // 
      // rdbAuthorizeDiscussThisReturn_Yes
      // 
      this.rdbAuthorizeDiscussThisReturn_Yes.AutoSize = true;
      this.rdbAuthorizeDiscussThisReturn_Yes.Location = new System.Drawing.Point(3, 3);
      this.rdbAuthorizeDiscussThisReturn_Yes.Name = "rdbAuthorizeDiscussThisReturn_Yes";
      this.rdbAuthorizeDiscussThisReturn_Yes.Size = new System.Drawing.Size(50, 21);
      this.rdbAuthorizeDiscussThisReturn_Yes.TabIndex = 0;
      this.rdbAuthorizeDiscussThisReturn_Yes.TabStop = true;
      this.rdbAuthorizeDiscussThisReturn_Yes.Text = "Yes";
      this.rdbAuthorizeDiscussThisReturn_Yes.UseVisualStyleBackColor = true;
      // 
      // rdbAuthorizeDiscussThisReturn_No
      // 
      this.rdbAuthorizeDiscussThisReturn_No.AutoSize = true;
      this.rdbAuthorizeDiscussThisReturn_No.Location = new System.Drawing.Point(59, 3);
      this.rdbAuthorizeDiscussThisReturn_No.Name = "rdbAuthorizeDiscussThisReturn_No";
      this.rdbAuthorizeDiscussThisReturn_No.Size = new System.Drawing.Size(44, 21);
      this.rdbAuthorizeDiscussThisReturn_No.TabIndex = 1;
      this.rdbAuthorizeDiscussThisReturn_No.TabStop = true;
      this.rdbAuthorizeDiscussThisReturn_No.Text = "No";
      this.rdbAuthorizeDiscussThisReturn_No.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.rdoBtnEfile_Yes);
      this.panel1.Controls.Add(this.rdoBtnEfile_No);
      this.panel1.Location = new System.Drawing.Point(351, 60);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(119, 30);
      this.panel1.TabIndex = 1;
      // 
      // rdoBtnEfile_Yes
      // 
      this.rdoBtnEfile_Yes.AutoSize = true;
      this.rdoBtnEfile_Yes.Location = new System.Drawing.Point(4, 3);
      this.rdoBtnEfile_Yes.Name = "rdoBtnEfile_Yes";
      this.rdoBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
      this.rdoBtnEfile_Yes.TabIndex = 0;
      this.rdoBtnEfile_Yes.TabStop = true;
      this.rdoBtnEfile_Yes.Text = "Yes";
      this.rdoBtnEfile_Yes.UseVisualStyleBackColor = true;
      // 
      // rdoBtnEfile_No
      // 
      this.rdoBtnEfile_No.AutoSize = true;
      this.rdoBtnEfile_No.Location = new System.Drawing.Point(59, 3);
      this.rdoBtnEfile_No.Name = "rdoBtnEfile_No";
      this.rdoBtnEfile_No.Size = new System.Drawing.Size(44, 21);
      this.rdoBtnEfile_No.TabIndex = 1;
      this.rdoBtnEfile_No.TabStop = true;
      this.rdoBtnEfile_No.Text = "No";
      this.rdoBtnEfile_No.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(11, 103);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(351, 77);
      this.label1.TabIndex = 16;
      this.label1.Text = "Do you authorize the Director of the Department of Revenue (or delegate) to discus" +
    "s this return, attachments, and related tax matters with the preparer?";
      // 
      // lblEfileReturn
      // 
      this.lblEfileReturn.AutoSize = true;
      this.lblEfileReturn.Location = new System.Drawing.Point(11, 65);
      this.lblEfileReturn.Name = "lblEfileReturn";
      this.lblEfileReturn.Size = new System.Drawing.Size(286, 17);
      this.lblEfileReturn.TabIndex = 13;
      this.lblEfileReturn.Text = "Do you want to electronically file this return?";
      // 
      // txtCountyCode
      // 
      this.txtCountyCode.Location = new System.Drawing.Point(437, 24);
      this.txtCountyCode.MaxLength = 2;
      this.txtCountyCode.Name = "txtCountyCode";
      this.txtCountyCode.Size = new System.Drawing.Size(33, 23);
      this.txtCountyCode.TabIndex = 0;
      // 
      // lblCountyCode
      // 
      this.lblCountyCode.AutoSize = true;
      this.lblCountyCode.Location = new System.Drawing.Point(11, 27);
      this.lblCountyCode.Name = "lblCountyCode";
      this.lblCountyCode.Size = new System.Drawing.Size(159, 17);
      this.lblCountyCode.TabIndex = 0;
      this.lblCountyCode.Text = "Enter your county code:";
      // 
      // SC
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = SCREEN_KEY;
      this.Size = new System.Drawing.Size(577, 308);
      this.Title = "South Carolina State Interview:";
      this.dataPanel.ResumeLayout(false);
      this.dataPanel.PerformLayout();
      this.panelContents.ResumeLayout(false);
      this.group0SCIPQuestions.ResumeLayout(false);
      this.group0SCIPQuestions.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      }
    #endregion

    private System.Windows.Forms.GroupBox group0SCIPQuestions;
    private System.Windows.Forms.RadioButton rdoBtnEfile_No;
    private System.Windows.Forms.RadioButton rdoBtnEfile_Yes;
    private System.Windows.Forms.Label lblEfileReturn;
    private System.Windows.Forms.TextBox txtCountyCode;
    private System.Windows.Forms.Label lblCountyCode;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.RadioButton rdbAuthorizeDiscussThisReturn_Yes;
    private System.Windows.Forms.RadioButton rdbAuthorizeDiscussThisReturn_No;
    private System.Windows.Forms.Panel panel1;
    }
  }
