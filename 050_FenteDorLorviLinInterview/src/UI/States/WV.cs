/*
 * Interview screen with a single yes/no question, whose answer moves to and from a WVLogic bean
 * through the Data property.
 */
namespace FenteDor.LorviLin.Interview.UI.States
{
    public class WV : FenteDor.LorviLin.Interview.UI.Screens.TitleInterviewPanel
    {
        public const string SCREEN_KEY = "WV";
        private FenteDor.LorviLin.Interview.Logic.States.WVLogic data;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdBtFileReturnNo;
        private System.Windows.Forms.RadioButton rdBtFileReturnYes;
        private System.Windows.Forms.Label label2;

        public WV()
        {
            InitializeComponent();
        }

        public override FenteDor.LorviLin.Interview.Logic.XMLBean Data
        {
            get
            {
                // Each get builds a new WVLogic, so FileReturn is true only when Yes is checked;
                // with neither button checked, it is false.
                data = new FenteDor.LorviLin.Interview.Logic.States.WVLogic();
                data.FileReturn = rdBtFileReturnYes.Checked;
                return data;
            }
            set
            {
                // The cast requires a WVLogic. A false FileReturn checks No, so setting Data
                // always leaves one button selected.
                data = (FenteDor.LorviLin.Interview.Logic.States.WVLogic)value;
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout code; it sets the screen's Name to SCREEN_KEY.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdBtFileReturnNo = new System.Windows.Forms.RadioButton();
            this.rdBtFileReturnYes = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(197, 18);
            this.lblTitle.Text = "West Virginia State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 157);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.panel2);
            this.dataPanel.Size = new System.Drawing.Size(475, 132);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.panel2, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 157);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(481, 138);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdBtFileReturnNo);
            this.panel2.Controls.Add(this.rdBtFileReturnYes);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new System.Drawing.Point(27, 55);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(414, 40);
            this.panel2.TabIndex = 1;
            // 
            // rdBtFileReturnNo
            // 
            this.rdBtFileReturnNo.AutoSize = true;
            this.rdBtFileReturnNo.Location = new System.Drawing.Point(351, 7);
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
            this.rdBtFileReturnYes.Location = new System.Drawing.Point(295, 7);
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
            this.label2.Location = new System.Drawing.Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(286, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Do you want to electronically file this return?";
            // 
            // WV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = SCREEN_KEY;
            this.Size = new System.Drawing.Size(515, 190);
            this.Title = "West Virginia State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
