/*
 * Shows two yes/no questions, each a pair of radio buttons in its own panel, and converts between
 * those buttons and an MTLogic object through the Data property. Reading Data builds a new MTLogic
 * from the Yes buttons, and assigning Data checks one button of each pair from the object's two
 * flags.
 */
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.Interview;
using System.ComponentModel;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public class MT : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "MT";
        private MTLogic data;
        public MT()
        {
            InitializeComponent();
        }
        public override FenteDor.LorviLin.Interview.Logic.XMLBean Data
        {
            get
            {
                // Each read replaces the stored object with a new one. A pair with neither button
                // checked reads as false, the same as No.
                this.data = new MTLogic(); ;
                this.data.DiscussReturn = rdBtDiscussYes.Checked;
                this.data.FileReturn = rdBtFileReturnYes.Checked;
                return data;
            }
            set
            {
                // The cast throws InvalidCastException if the assigned bean is not an MTLogic.
                this.data = (MTLogic)value;
                // Checking one button is enough because radio buttons in the same panel uncheck
                // each other, so each pair ends with one button checked.
                if (data.DiscussReturn)
                {
                    rdBtDiscussYes.Checked = true;
                }
                else
                {
                    rdBtDiscussNo.Checked = true;
                }
                if (data.FileReturn)
                {
                    rdBtFileReturnYes.Checked = true;
                }
                else
                {
                    rdBtFileReturnNo.Checked = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two question panels inside the inherited dataPanel and resizes the inherited
        /// title, buttons and contents panel. The constructor must run it before Data is used,
        /// because Data reads the buttons it creates.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel5 = new System.Windows.Forms.Panel();
            this.rdBtDiscussNo = new System.Windows.Forms.RadioButton();
            this.rdBtDiscussYes = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rdBtFileReturnNo = new System.Windows.Forms.RadioButton();
            this.rdBtFileReturnYes = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblTitle.Size = new System.Drawing.Size(213, 24);
            this.lblTitle.Text = "Montana State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(128, 430);
            this.btnNext.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.panel6);
            this.dataPanel.Controls.Add(this.panel5);
            this.dataPanel.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.dataPanel.Size = new System.Drawing.Size(695, 398);
            this.dataPanel.Controls.SetChildIndex(this.panel5, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel6, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(20, 430);
            this.btnPrevious.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.panelContents.Size = new System.Drawing.Size(703, 406);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rdBtDiscussNo);
            this.panel5.Controls.Add(this.rdBtDiscussYes);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Location = new System.Drawing.Point(53, 65);
            this.panel5.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(612, 50);
            this.panel5.TabIndex = 4;
            // 
            // rdBtDiscussNo
            // 
            this.rdBtDiscussNo.AutoSize = true;
            this.rdBtDiscussNo.Location = new System.Drawing.Point(528, 14);
            this.rdBtDiscussNo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rdBtDiscussNo.Name = "rdBtDiscussNo";
            this.rdBtDiscussNo.Size = new System.Drawing.Size(51, 24);
            this.rdBtDiscussNo.TabIndex = 1;
            this.rdBtDiscussNo.TabStop = true;
            this.rdBtDiscussNo.Text = "No";
            this.rdBtDiscussNo.UseVisualStyleBackColor = true;
            // 
            // rdBtDiscussYes
            // 
            this.rdBtDiscussYes.AutoSize = true;
            this.rdBtDiscussYes.Location = new System.Drawing.Point(453, 14);
            this.rdBtDiscussYes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rdBtDiscussYes.Name = "rdBtDiscussYes";
            this.rdBtDiscussYes.Size = new System.Drawing.Size(58, 24);
            this.rdBtDiscussYes.TabIndex = 0;
            this.rdBtDiscussYes.TabStop = true;
            this.rdBtDiscussYes.Text = "Yes";
            this.rdBtDiscussYes.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 14);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(395, 20);
            this.label5.TabIndex = 0;
            this.label5.Text = "May the DOR discuss this return with the preparer?";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.rdBtFileReturnNo);
            this.panel6.Controls.Add(this.rdBtFileReturnYes);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Location = new System.Drawing.Point(53, 123);
            this.panel6.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(612, 50);
            this.panel6.TabIndex = 5;
            // 
            // rdBtFileReturnNo
            // 
            this.rdBtFileReturnNo.AutoSize = true;
            this.rdBtFileReturnNo.Location = new System.Drawing.Point(528, 14);
            this.rdBtFileReturnNo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rdBtFileReturnNo.Name = "rdBtFileReturnNo";
            this.rdBtFileReturnNo.Size = new System.Drawing.Size(51, 24);
            this.rdBtFileReturnNo.TabIndex = 1;
            this.rdBtFileReturnNo.TabStop = true;
            this.rdBtFileReturnNo.Text = "No";
            this.rdBtFileReturnNo.UseVisualStyleBackColor = true;
            // 
            // rdBtFileReturnYes
            // 
            this.rdBtFileReturnYes.AutoSize = true;
            this.rdBtFileReturnYes.Location = new System.Drawing.Point(453, 14);
            this.rdBtFileReturnYes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rdBtFileReturnYes.Name = "rdBtFileReturnYes";
            this.rdBtFileReturnYes.Size = new System.Drawing.Size(58, 24);
            this.rdBtFileReturnYes.TabIndex = 0;
            this.rdBtFileReturnYes.TabStop = true;
            this.rdBtFileReturnYes.Text = "Yes";
            this.rdBtFileReturnYes.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 14);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(341, 20);
            this.label6.TabIndex = 0;
            this.label6.Text = "Do you want to electronically file this return?";
            // 
            // MT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.Name = SCREEN_KEY;
            this.Size = new System.Drawing.Size(745, 470);
            this.Title = "Montana State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdBtDiscussNo;
        private System.Windows.Forms.RadioButton rdBtDiscussYes;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton rdBtFileReturnNo;
        private System.Windows.Forms.RadioButton rdBtFileReturnYes;
        private System.Windows.Forms.Label label6;
    }
}
