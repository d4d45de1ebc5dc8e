namespace FenteDor.LorviLin.Interview.UI.States
  {
  partial class UT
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
      this.panel1 = new System.Windows.Forms.Panel();
      this.rdBtFileReturnNo = new System.Windows.Forms.RadioButton();
      this.rdBtFileReturnYes = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.dataPanel.SuspendLayout();
      this.panelContents.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblTitle
      // 
      this.lblTitle.Size = new System.Drawing.Size(142, 18);
      this.lblTitle.Text = "Utah State Interview:";
      // 
      // btnNext
      // 
      this.btnNext.Location = new System.Drawing.Point(96, 165);
      // 
      // dataPanel
      // 
      this.dataPanel.AutoSize = false;
      this.dataPanel.Controls.Add(this.panel1);
      this.dataPanel.Size = new System.Drawing.Size(455, 139);
      this.dataPanel.Controls.SetChildIndex(this.panel1, 0);
      this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
      // 
      // btnPrevious
      // 
      this.btnPrevious.Location = new System.Drawing.Point(15, 165);
      // 
      // panelContents
      // 
      this.panelContents.AutoSize = false;
      this.panelContents.Size = new System.Drawing.Size(461, 146);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.rdBtFileReturnNo);
      this.panel1.Controls.Add(this.rdBtFileReturnYes);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Location = new System.Drawing.Point(27, 46);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(405, 42);
      this.panel1.TabIndex = 0;
      // 
      // rdBtFileReturnNo
      // 
      this.rdBtFileReturnNo.AutoSize = true;
      this.rdBtFileReturnNo.Location = new System.Drawing.Point(351, 8);
      this.rdBtFileReturnNo.Name = "rdBtFileReturnNo";
      this.rdBtFileReturnNo.Size = new System.Drawing.Size(44, 21);
      this.rdBtFileReturnNo.TabIndex = 1;
      this.rdBtFileReturnNo.TabStop = true;
      this.rdBtFileReturnNo.Text = "No";
      this.rdBtFileReturnNo.UseVisualStyleBackColor = true;
      // 
      // rdBtFileReturnYes
      // 
      this.rdBtFileReturnYes.AutoSize = true;
      this.rdBtFileReturnYes.Location = new System.Drawing.Point(295, 8);
      this.rdBtFileReturnYes.Name = "rdBtFileReturnYes";
      this.rdBtFileReturnYes.Size = new System.Drawing.Size(50, 21);
      this.rdBtFileReturnYes.TabIndex = 0;
      this.rdBtFileReturnYes.TabStop = true;
      this.rdBtFileReturnYes.Text = "Yes";
      this.rdBtFileReturnYes.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(3, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(286, 17);
      this.label1.TabIndex = 0;
      this.label1.Text = "Do you want to electronically file this return?";
      // 
      // UT
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = SCREEN_KEY;
      this.Size = new System.Drawing.Size(492, 198);
      this.Title = "Utah State Interview:";
      this.dataPanel.ResumeLayout(false);
      this.dataPanel.PerformLayout();
      this.panelContents.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      }
    #endregion

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.RadioButton rdBtFileReturnNo;
    private System.Windows.Forms.RadioButton rdBtFileReturnYes;
    private System.Windows.Forms.Label label1;
    }
  }
