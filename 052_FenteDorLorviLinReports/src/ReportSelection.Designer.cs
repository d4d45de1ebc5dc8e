using System;
using System.Collections.Generic;
using Microsoft.Win32;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Windows.Forms;
using System.IO;

using System.ComponentModel;

namespace FenteDor.LorviLin.Reports
{
    partial class ReportSelection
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSelection));
            this.twReportListView = new System.Windows.Forms.ListView();
            this.reportTitle = new System.Windows.Forms.ColumnHeader();
            this.reportFileName = new System.Windows.Forms.ColumnHeader();
            this.selectReportOKButton = new System.Windows.Forms.Button();
            this.selectReportCancelButton = new System.Windows.Forms.Button();
            this.selectReportHelpButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // twReportListView
            // 
            this.twReportListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.reportTitle,
            this.reportFileName});
            this.twReportListView.FullRowSelect = true;
            this.twReportListView.GridLines = true;
            this.twReportListView.HideSelection = false;
            this.twReportListView.Location = new System.Drawing.Point(12, 12);
            this.twReportListView.MultiSelect = false;
            this.twReportListView.Name = "twReportListView";
            this.twReportListView.Size = new System.Drawing.Size(396, 155);
            this.twReportListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.twReportListView.TabIndex = 7;
            this.twReportListView.UseCompatibleStateImageBehavior = false;
            this.twReportListView.View = System.Windows.Forms.View.Details;
            this.twReportListView.DoubleClick += new System.EventHandler(this.twReportListView_DoubleClick);
            this.twReportListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.twReportListView_ColumnClick);
            // 
            // reportTitle
            // 
            this.reportTitle.Text = "Report Title";
            this.reportTitle.Width = 275;
            // 
            // reportFileName
            // 
            this.reportFileName.Text = "File Name";
            this.reportFileName.Width = 100;
            // 
            // selectReportOKButton
            // 
            this.selectReportOKButton.Location = new System.Drawing.Point(76, 191);
            this.selectReportOKButton.Name = "selectReportOKButton";
            this.selectReportOKButton.Size = new System.Drawing.Size(75, 23);
            this.selectReportOKButton.TabIndex = 8;
            this.selectReportOKButton.Text = "OK";
            this.toolTip.SetToolTip(this.selectReportOKButton, "Accept Report");
            this.selectReportOKButton.UseVisualStyleBackColor = true;
            this.selectReportOKButton.Click += new System.EventHandler(this.selectReportOKButton_Click);
            // 
            // selectReportCancelButton
            // 
            this.selectReportCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.selectReportCancelButton.Location = new System.Drawing.Point(168, 191);
            this.selectReportCancelButton.Name = "selectReportCancelButton";
            this.selectReportCancelButton.Size = new System.Drawing.Size(75, 23);
            this.selectReportCancelButton.TabIndex = 9;
            this.selectReportCancelButton.Text = "Cancel";
            this.toolTip.SetToolTip(this.selectReportCancelButton, "Cancel Report");
            this.selectReportCancelButton.UseVisualStyleBackColor = true;
            this.selectReportCancelButton.Click += new System.EventHandler(this.selectReportCancelButton_Click);
            // 
            // selectReportHelpButton
            // 
            this.selectReportHelpButton.Location = new System.Drawing.Point(260, 191);
            this.selectReportHelpButton.Name = "selectReportHelpButton";
            this.selectReportHelpButton.Size = new System.Drawing.Size(75, 23);
            this.selectReportHelpButton.TabIndex = 10;
            this.selectReportHelpButton.Text = "&Help";
            this.toolTip.SetToolTip(this.selectReportHelpButton, "Display Report");
            this.selectReportHelpButton.UseVisualStyleBackColor = true;
            this.selectReportHelpButton.Click += new System.EventHandler(this.selectReportHelpButton_Click);
            // 
            // ReportSelection
            // 
            this.AcceptButton = this.selectReportOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.selectReportCancelButton;
            this.ClientSize = new System.Drawing.Size(425, 231);
            this.Controls.Add(this.selectReportHelpButton);
            this.Controls.Add(this.selectReportCancelButton);
            this.Controls.Add(this.selectReportOKButton);
            this.Controls.Add(this.twReportListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportSelection";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select a Report to Print";
            this.Load += new System.EventHandler(this.TWSelectReport_Load);
            this.Shown += new System.EventHandler(this.ReportSelection_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ReportSelection_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TWSelectReport_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportSelection_KeyDown);
            this.ResumeLayout(false);

        }


        #endregion



        private System.Windows.Forms.ColumnHeader reportTitle;
        private System.Windows.Forms.ColumnHeader reportFileName;
        private System.Windows.Forms.Button selectReportOKButton;
        private System.Windows.Forms.Button selectReportCancelButton;
        private System.Windows.Forms.Button selectReportHelpButton;
        public System.Windows.Forms.ListView twReportListView;
        private System.Windows.Forms.ToolTip toolTip;

    }
}
