namespace FenteDor.LorviLin.Interview.UI.States
{
    partial class TN
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;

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
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.Size = new System.Drawing.Size(184, 18);
            this.lblTitle.Text = "Tennessee State Interview:";
            //
            // btnNext
            //
            this.btnNext.Location = new System.Drawing.Point(96, 191);
            //
            // dataPanel
            //
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.panel2);
            this.dataPanel.Size = new System.Drawing.Size(421, 166);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
            //
            // btnPrevious
            //
            this.btnPrevious.Location = new System.Drawing.Point(15, 191);
            //
            // panelContents
            //
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(427, 172);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new System.Drawing.Point(27, 55);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(346, 64);
            this.panel2.TabIndex = 1;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(315, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Tennessee does not currently have an interview.";
            //
            // TN
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "TN";
            this.Size = new System.Drawing.Size(461, 224);
            this.Title = "Tennessee State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
