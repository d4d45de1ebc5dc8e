#pragma warning disable 1591


namespace FenteDor.LorviLin.Interview.UI.Screens
{
	partial class StudentLoanInterestScreen
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		Logic.StudentLoanInterest data = null;
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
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
			this.pnlSLI = new System.Windows.Forms.Panel();
			this.pnlSpouse = new System.Windows.Forms.Panel();
			this.txtSSLI = new System.Windows.Forms.TextBox();
			this.lblSpouse = new System.Windows.Forms.Label();
			this.pnlTaxpayer = new System.Windows.Forms.Panel();
			this.txtTSLI = new System.Windows.Forms.TextBox();
			this.lblTaxpayer = new System.Windows.Forms.Label();
			this.lblSLI = new System.Windows.Forms.Label();
			this.dataPanel.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.pnlSLI.SuspendLayout();
			this.pnlSpouse.SuspendLayout();
			this.pnlTaxpayer.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(96, 143);
			// 
			// dataPanel
			// 
			this.dataPanel.AutoSize = false;
			this.dataPanel.Controls.Add(this.pnlSLI);
			this.dataPanel.Size = new System.Drawing.Size(453, 118);
			this.dataPanel.Controls.SetChildIndex(this.pnlSLI, 0);
			this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(15, 143);
			// 
			// panelContents
			// 
			this.panelContents.AutoSize = false;
			this.panelContents.Size = new System.Drawing.Size(460, 124);
			// 
			// pnlSLI
			// 
			this.pnlSLI.Controls.Add(this.pnlSpouse);
			this.pnlSLI.Controls.Add(this.pnlTaxpayer);
			this.pnlSLI.Controls.Add(this.lblSLI);
			this.pnlSLI.Location = new System.Drawing.Point(3, 34);
			this.pnlSLI.Name = "pnlSLI";
			this.pnlSLI.Size = new System.Drawing.Size(441, 80);
			this.pnlSLI.TabIndex = 0;
			// 
			// pnlSpouse
			// 
			this.pnlSpouse.Controls.Add(this.txtSSLI);
			this.pnlSpouse.Controls.Add(this.lblSpouse);
			this.pnlSpouse.Location = new System.Drawing.Point(305, 1);
			this.pnlSpouse.Name = "pnlSpouse";
			this.pnlSpouse.Size = new System.Drawing.Size(125, 69);
			this.pnlSpouse.TabIndex = 1;
			// 
			// txtSSLI
			// 
			this.txtSSLI.AccessibleDescription = "Spouse loan interest paid for postsecondary education";
			this.txtSSLI.Location = new System.Drawing.Point(3, 34);
			this.txtSSLI.MaxLength = 10;
			this.txtSSLI.Name = "txtSSLI";
			this.txtSSLI.Size = new System.Drawing.Size(106, 23);
			this.txtSSLI.TabIndex = 0;
			this.txtSSLI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtSSLI.Enter += new System.EventHandler(this.txtTSLI_Enter);
			this.txtSSLI.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSSLI_KeyPress);
			this.txtSSLI.Validating += new System.ComponentModel.CancelEventHandler(this.txtSSLI_Validating);
			// 
			// lblSpouse
			// 
			this.lblSpouse.AutoSize = true;
			this.lblSpouse.Location = new System.Drawing.Point(35, 7);
			this.lblSpouse.Name = "lblSpouse";
			this.lblSpouse.Size = new System.Drawing.Size(56, 17);
			this.lblSpouse.TabIndex = 0;
			this.lblSpouse.Text = "Spouse";
			// 
			// pnlTaxpayer
			// 
			this.pnlTaxpayer.Controls.Add(this.txtTSLI);
			this.pnlTaxpayer.Controls.Add(this.lblTaxpayer);
			this.pnlTaxpayer.Location = new System.Drawing.Point(186, 0);
			this.pnlTaxpayer.Name = "pnlTaxpayer";
			this.pnlTaxpayer.Size = new System.Drawing.Size(115, 70);
			this.pnlTaxpayer.TabIndex = 0;
			// 
			// txtTSLI
			// 
			this.txtTSLI.AccessibleDescription = "Taxpayer loan interest paid for postsecondary education";
			this.txtTSLI.Location = new System.Drawing.Point(3, 35);
			this.txtTSLI.MaxLength = 10;
			this.txtTSLI.Name = "txtTSLI";
			this.txtTSLI.Size = new System.Drawing.Size(106, 23);
			this.txtTSLI.TabIndex = 0;
			this.txtTSLI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtTSLI.Enter += new System.EventHandler(this.txtTSLI_Enter);
			this.txtTSLI.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTSLI_KeyPress);
			this.txtTSLI.Validating += new System.ComponentModel.CancelEventHandler(this.txtTSLI_Validating);
			// 
			// lblTaxpayer
			// 
			this.lblTaxpayer.AutoSize = true;
			this.lblTaxpayer.Location = new System.Drawing.Point(26, 8);
			this.lblTaxpayer.Name = "lblTaxpayer";
			this.lblTaxpayer.Size = new System.Drawing.Size(67, 17);
			this.lblTaxpayer.TabIndex = 0;
			this.lblTaxpayer.Text = "Taxpayer";
			// 
			// lblSLI
			// 
			this.lblSLI.Location = new System.Drawing.Point(21, 11);
			this.lblSLI.Name = "lblSLI";
			this.lblSLI.Size = new System.Drawing.Size(161, 59);
			this.lblSLI.TabIndex = 0;
			this.lblSLI.Text = "Student loan interest paid for postsecondary education";
			// 
			// StudentLoanInterestScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "StudentLoanInterestScreen";
			this.Size = new System.Drawing.Size(492, 187);
			this.dataPanel.ResumeLayout(false);
			this.dataPanel.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.pnlSLI.ResumeLayout(false);
			this.pnlSpouse.ResumeLayout(false);
			this.pnlSpouse.PerformLayout();
			this.pnlTaxpayer.ResumeLayout(false);
			this.pnlTaxpayer.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	
		private System.Windows.Forms.Panel pnlSLI;
		private System.Windows.Forms.Panel pnlTaxpayer;
		private System.Windows.Forms.TextBox txtTSLI;
		private System.Windows.Forms.Label lblTaxpayer;
		private System.Windows.Forms.Label lblSLI;
		private System.Windows.Forms.Panel pnlSpouse;
		private System.Windows.Forms.TextBox txtSSLI;
		private System.Windows.Forms.Label lblSpouse;
	}
}
#pragma warning restore 1591
