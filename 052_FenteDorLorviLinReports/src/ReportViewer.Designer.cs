namespace FenteDor.LorviLin.Reports
{
    partial class ReportViewer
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportViewer));
            this.twCrystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // twCrystalReportViewer
            // 
            this.twCrystalReportViewer.ActiveViewIndex = -1;
            this.twCrystalReportViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.twCrystalReportViewer.Cursor = System.Windows.Forms.Cursors.Default;
            this.twCrystalReportViewer.DisplayGroupTree = false;
            this.twCrystalReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.twCrystalReportViewer.EnableDrillDown = false;
            this.twCrystalReportViewer.Location = new System.Drawing.Point(0, 0);
            this.twCrystalReportViewer.Name = "twCrystalReportViewer";
            this.twCrystalReportViewer.SelectionFormula = "";
            this.twCrystalReportViewer.ShowGroupTreeButton = false;
            this.twCrystalReportViewer.ShowRefreshButton = false;
            this.twCrystalReportViewer.Size = new System.Drawing.Size(1041, 710);
            this.twCrystalReportViewer.TabIndex = 0;
            this.twCrystalReportViewer.ViewTimeSelectionFormula = "";
            // 
            // ReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1041, 710);
            this.Controls.Add(this.twCrystalReportViewer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportViewer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LorviLin";
            this.Load += new System.EventHandler(this.ReportViewer_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReportViewer_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion

        public CrystalDecisions.Windows.Forms.CrystalReportViewer twCrystalReportViewer;
    }
}
