namespace FenteDor.LorviLin.Interview.UI.States
{
    partial class NH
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
            this.lblTitle.Size = new System.Drawing.Size(217, 18);
            this.lblTitle.Text = "New Hampshire State Interview:";
            //
            // btnNext
            //
            this.btnNext.Location = new System.Drawing.Point(96, 176);
            //
            // dataPanel
            //
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.panel2);
            this.dataPanel.Size = new System.Drawing.Size(442, 151);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
            //
            // btnPrevious
            //
            this.btnPrevious.Location = new System.Drawing.Point(15, 176);
            //
            // panelContents
            //
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(448, 157);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new System.Drawing.Point(27, 55);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(387, 64);
            this.panel2.TabIndex = 1;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(343, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "New Hampshire does not currently have an interview.";
            //
            // NH
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "NH";
            this.Size = new System.Drawing.Size(480, 209);
            this.Title = "New Hampshire State Interview:";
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
