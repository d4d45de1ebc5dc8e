using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    partial class LocationScreen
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
            this.rbUnitedStates = new System.Windows.Forms.RadioButton();
            this.rbOutsideTheUnitedStates = new System.Windows.Forms.RadioButton();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 148);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.rbUnitedStates);
            this.dataPanel.Controls.Add(this.rbOutsideTheUnitedStates);
            this.dataPanel.Size = new System.Drawing.Size(454, 123);
            this.dataPanel.Controls.SetChildIndex(this.rbOutsideTheUnitedStates, 0);
            this.dataPanel.Controls.SetChildIndex(this.rbUnitedStates, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 148);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(460, 129);
            // 
            // rbUnitedStates
            // 
            this.rbUnitedStates.AutoSize = true;
            this.rbUnitedStates.Location = new System.Drawing.Point(37, 58);
            this.rbUnitedStates.Name = "rbUnitedStates";
            this.rbUnitedStates.Size = new System.Drawing.Size(111, 21);
            this.rbUnitedStates.TabIndex = 0;
            this.rbUnitedStates.TabStop = true;
            this.rbUnitedStates.Text = "United States";
            this.rbUnitedStates.UseVisualStyleBackColor = true;
            // 
            // rbOutsideTheUnitedStates
            // 
            this.rbOutsideTheUnitedStates.AutoSize = true;
            this.rbOutsideTheUnitedStates.Location = new System.Drawing.Point(37, 82);
            this.rbOutsideTheUnitedStates.Name = "rbOutsideTheUnitedStates";
            this.rbOutsideTheUnitedStates.Size = new System.Drawing.Size(188, 21);
            this.rbOutsideTheUnitedStates.TabIndex = 1;
            this.rbOutsideTheUnitedStates.TabStop = true;
            this.rbOutsideTheUnitedStates.Text = "Outside the United States";
            this.rbOutsideTheUnitedStates.UseVisualStyleBackColor = true;
            // 
            // LocationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LocationScreen";
            this.Size = new System.Drawing.Size(490, 187);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private RadioButton rbUnitedStates;
        private RadioButton rbOutsideTheUnitedStates;
    }
}
