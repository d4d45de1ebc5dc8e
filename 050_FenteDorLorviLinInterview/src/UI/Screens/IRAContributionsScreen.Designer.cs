using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    partial class IRAContributionsScreen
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IRAContributionsScreen));
            this.pnlContributions = new System.Windows.Forms.Panel();
            this.pnlSContributions = new System.Windows.Forms.Panel();
            this.pnlTContributions = new System.Windows.Forms.Panel();
            this.txtTTraditionalIRA = new System.Windows.Forms.TextBox();
            this.lblTaxpayer = new System.Windows.Forms.Label();
            this.lblTraditionalIRA = new System.Windows.Forms.Label();
            this.txtSTraditionalIRA = new System.Windows.Forms.TextBox();
            this.lblSpouse = new System.Windows.Forms.Label();
            this.txtSRothIRA = new System.Windows.Forms.TextBox();
            this.txtTRothIRA = new System.Windows.Forms.TextBox();
            this.lblRothIRA = new System.Windows.Forms.Label();
            this.pnlFullTimeStudent = new System.Windows.Forms.Panel();
            this.lblNotice = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.pnlContributions.SuspendLayout();
            this.pnlSContributions.SuspendLayout();
            this.pnlTContributions.SuspendLayout();
            this.pnlFullTimeStudent.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 294);
            // 
            // dataPanel
            // 
            this.dataPanel.Controls.Add(this.pnlFullTimeStudent);
            this.dataPanel.Controls.Add(this.pnlContributions);
            this.dataPanel.Size = new System.Drawing.Size(476, 269);
            this.dataPanel.Controls.SetChildIndex(this.pnlContributions, 0);
            this.dataPanel.Controls.SetChildIndex(this.pnlFullTimeStudent, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 294);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(482, 275);
            // 
            // pnlContributions
            // 
            this.pnlContributions.Controls.Add(this.pnlSContributions);
            this.pnlContributions.Controls.Add(this.pnlTContributions);
            this.pnlContributions.Controls.Add(this.lblRothIRA);
            this.pnlContributions.Controls.Add(this.lblTraditionalIRA);
            this.pnlContributions.Location = new System.Drawing.Point(3, 34);
            this.pnlContributions.Name = "pnlContributions";
            this.pnlContributions.Size = new System.Drawing.Size(464, 141);
            this.pnlContributions.TabIndex = 0;
            // 
            // pnlSContributions
            // 
            this.pnlSContributions.Controls.Add(this.txtSTraditionalIRA);
            this.pnlSContributions.Controls.Add(this.txtSRothIRA);
            this.pnlSContributions.Controls.Add(this.lblSpouse);
            this.pnlSContributions.Location = new System.Drawing.Point(347, 3);
            this.pnlSContributions.Name = "pnlSContributions";
            this.pnlSContributions.Size = new System.Drawing.Size(114, 136);
            this.pnlSContributions.TabIndex = 1;
            // 
            // pnlTContributions
            // 
            this.pnlTContributions.Controls.Add(this.txtTRothIRA);
            this.pnlTContributions.Controls.Add(this.txtTTraditionalIRA);
            this.pnlTContributions.Controls.Add(this.lblTaxpayer);
            this.pnlTContributions.Location = new System.Drawing.Point(215, 3);
            this.pnlTContributions.Name = "pnlTContributions";
            this.pnlTContributions.Size = new System.Drawing.Size(126, 136);
            this.pnlTContributions.TabIndex = 0;
            // 
            // txtTTraditionalIRA
            // 
            this.txtTTraditionalIRA.AccessibleDescription = "Taxpayer IRA Contributions";
            this.txtTTraditionalIRA.Location = new System.Drawing.Point(11, 32);
            this.txtTTraditionalIRA.MaxLength = 10;
            this.txtTTraditionalIRA.Name = "txtTTraditionalIRA";
            this.txtTTraditionalIRA.Size = new System.Drawing.Size(105, 23);
            this.txtTTraditionalIRA.TabIndex = 1;
            this.txtTTraditionalIRA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblTaxpayer
            // 
            this.lblTaxpayer.AutoSize = true;
            this.lblTaxpayer.Location = new System.Drawing.Point(34, 6);
            this.lblTaxpayer.Name = "lblTaxpayer";
            this.lblTaxpayer.Size = new System.Drawing.Size(67, 17);
            this.lblTaxpayer.TabIndex = 0;
            this.lblTaxpayer.Text = "Taxpayer";
            // 
            // lblTraditionalIRA
            // 
            this.lblTraditionalIRA.Location = new System.Drawing.Point(20, 20);
            this.lblTraditionalIRA.Name = "lblTraditionalIRA";
            this.lblTraditionalIRA.Size = new System.Drawing.Size(194, 59);
            this.lblTraditionalIRA.TabIndex = 1;
            this.lblTraditionalIRA.Text = "Traditional Individual Retirement Account (IRA) contributions for {0}";
            // 
            // txtSTraditionalIRA
            // 
            this.txtSTraditionalIRA.AccessibleDescription = "Spouse IRA Contributions";
            this.txtSTraditionalIRA.Location = new System.Drawing.Point(0, 32);
            this.txtSTraditionalIRA.MaxLength = 10;
            this.txtSTraditionalIRA.Name = "txtSTraditionalIRA";
            this.txtSTraditionalIRA.Size = new System.Drawing.Size(105, 23);
            this.txtSTraditionalIRA.TabIndex = 1;
            this.txtSTraditionalIRA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblSpouse
            // 
            this.lblSpouse.AutoSize = true;
            this.lblSpouse.Location = new System.Drawing.Point(28, 6);
            this.lblSpouse.Name = "lblSpouse";
            this.lblSpouse.Size = new System.Drawing.Size(56, 17);
            this.lblSpouse.TabIndex = 0;
            this.lblSpouse.Text = "Spouse";
            // 
            // txtSRothIRA
            // 
            this.txtSRothIRA.AccessibleDescription = "Spouse Roth IRA contributions";
            this.txtSRothIRA.Location = new System.Drawing.Point(0, 84);
            this.txtSRothIRA.MaxLength = 10;
            this.txtSRothIRA.Name = "txtSRothIRA";
            this.txtSRothIRA.Size = new System.Drawing.Size(105, 23);
            this.txtSRothIRA.TabIndex = 2;
            this.txtSRothIRA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTRothIRA
            // 
            this.txtTRothIRA.AccessibleDescription = "Taxpayer Roth IRA contributions";
            this.txtTRothIRA.Location = new System.Drawing.Point(11, 84);
            this.txtTRothIRA.MaxLength = 10;
            this.txtTRothIRA.Name = "txtTRothIRA";
            this.txtTRothIRA.Size = new System.Drawing.Size(105, 23);
            this.txtTRothIRA.TabIndex = 2;
            this.txtTRothIRA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblRothIRA
            // 
            this.lblRothIRA.Location = new System.Drawing.Point(21, 79);
            this.lblRothIRA.Name = "lblRothIRA";
            this.lblRothIRA.Size = new System.Drawing.Size(182, 51);
            this.lblRothIRA.TabIndex = 2;
            this.lblRothIRA.Text = "Roth Individual Retirement Account (IRA) contributions for  {0}";
            // 
            // pnlFullTimeStudent
            // 
            this.pnlFullTimeStudent.Controls.Add(this.lblNotice);
            this.pnlFullTimeStudent.Location = new System.Drawing.Point(2, 181);
            this.pnlFullTimeStudent.Name = "pnlFullTimeStudent";
            this.pnlFullTimeStudent.Size = new System.Drawing.Size(465, 83);
            this.pnlFullTimeStudent.TabIndex = 1;
            // 
            // lblNotice
            // 
            this.lblNotice.Location = new System.Drawing.Point(22, 6);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(440, 73);
            this.lblNotice.TabIndex = 0;
            this.lblNotice.Text = resources.GetString("lblNotice.Text");
            // 
            // IRAContributionsScreen
            // 
            this.AccessibleDescription = "IRA Contributions Screen";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IRAContributionsScreen";
            this.Size = new System.Drawing.Size(509, 327);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panelContents.PerformLayout();
            this.pnlContributions.ResumeLayout(false);
            this.pnlSContributions.ResumeLayout(false);
            this.pnlSContributions.PerformLayout();
            this.pnlTContributions.ResumeLayout(false);
            this.pnlTContributions.PerformLayout();
            this.pnlFullTimeStudent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private Panel pnlContributions;
        private TextBox txtTTraditionalIRA;
        private Label lblTaxpayer;
        private Label lblTraditionalIRA;
        private TextBox txtSTraditionalIRA;
        private Label lblSpouse;
        private TextBox txtSRothIRA;
        private TextBox txtTRothIRA;
        private Label lblRothIRA;
        private Panel pnlFullTimeStudent;
        private Label lblNotice;
        private Panel pnlTContributions;
        private Panel pnlSContributions;
    }
}
