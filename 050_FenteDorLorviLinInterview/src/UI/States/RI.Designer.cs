namespace FenteDor.LorviLin.Interview.UI.States
  {
  partial class RI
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
      this.txtBxCity = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.panel2 = new System.Windows.Forms.Panel();
      this.rdBtFileReturnNo = new System.Windows.Forms.RadioButton();
      this.rdBtFileReturnYes = new System.Windows.Forms.RadioButton();
      this.label2 = new System.Windows.Forms.Label();
      this.dataPanel.SuspendLayout();
      this.panelContents.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblTitle
      // 
      this.lblTitle.Size = new System.Drawing.Size(197, 18);
      this.lblTitle.Text = "Rhode Island State Interview:";
      // 
      // btnNext
      // 
      this.btnNext.Location = new System.Drawing.Point(96, 219);
      // 
      // dataPanel
      // 
      this.dataPanel.AutoSize = false;
      this.dataPanel.Controls.Add(this.panel2);
      this.dataPanel.Controls.Add(this.panel1);
      this.dataPanel.Size = new System.Drawing.Size(564, 194);
      this.dataPanel.Controls.SetChildIndex(this.panel1, 0);
      this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
      this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
      // 
      // btnPrevious
      // 
      this.btnPrevious.Location = new System.Drawing.Point(15, 219);
      // 
      // panelContents
      // 
      this.panelContents.AutoSize = false;
      this.panelContents.Size = new System.Drawing.Size(570, 200);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.txtBxCity);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Location = new System.Drawing.Point(27, 46);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(508, 51);
      this.panel1.TabIndex = 0;
      // 
      // txtBxCity
      // 
      this.txtBxCity.Location = new System.Drawing.Point(278, 13);
      this.txtBxCity.MaxLength = 19;
      this.txtBxCity.Name = "txtBxCity";
      this.txtBxCity.Size = new System.Drawing.Size(212, 23);
      this.txtBxCity.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(3, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(269, 17);
      this.label1.TabIndex = 0;
      this.label1.Text = "Enter your city or town of legal residence:";
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.rdBtFileReturnNo);
      this.panel2.Controls.Add(this.rdBtFileReturnYes);
      this.panel2.Controls.Add(this.label2);
      this.panel2.Location = new System.Drawing.Point(27, 103);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(508, 63);
      this.panel2.TabIndex = 1;
      // 
      // rdBtFileReturnNo
      // 
      this.rdBtFileReturnNo.AutoSize = true;
      this.rdBtFileReturnNo.Location = new System.Drawing.Point(351, 17);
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
      this.rdBtFileReturnYes.Location = new System.Drawing.Point(295, 17);
      this.rdBtFileReturnYes.Name = "rdBtFileReturnYes";
      this.rdBtFileReturnYes.Size = new System.Drawing.Size(50, 21);
      this.rdBtFileReturnYes.TabIndex = 0;
      this.rdBtFileReturnYes.TabStop = true;
      this.rdBtFileReturnYes.Text = "Yes";
      this.rdBtFileReturnYes.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(3, 19);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(286, 17);
      this.label2.TabIndex = 0;
      this.label2.Text = "Do you want to electronically file this return?";
      // 
      // RI
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = SCREEN_KEY;
      this.Size = new System.Drawing.Size(607, 252);
      this.Title = "Rhode Island State Interview:";
      this.dataPanel.ResumeLayout(false);
      this.dataPanel.PerformLayout();
      this.panelContents.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.ResumeLayout(false);
      }
    #endregion

    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox txtBxCity;
    private System.Windows.Forms.RadioButton rdBtFileReturnNo;
    private System.Windows.Forms.RadioButton rdBtFileReturnYes;
    }
  }
