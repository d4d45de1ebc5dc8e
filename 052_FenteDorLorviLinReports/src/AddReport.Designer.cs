namespace FenteDor.LorviLin.Reports
{
    partial class AddReport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddReport));
            this.gpBoxAddReports = new System.Windows.Forms.GroupBox();
            this.grpBxCurrentRpt = new System.Windows.Forms.GroupBox();
            this.chkbxsPackages = new System.Windows.Forms.CheckedListBox();
            this.txtbxRptTitle = new System.Windows.Forms.TextBox();
            this.lblPackages = new System.Windows.Forms.Label();
            this.lblRptTitle = new System.Windows.Forms.Label();
            this.lblRptFilename = new System.Windows.Forms.Label();
            this.lvFilenames = new System.Windows.Forms.ListView();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.gpBoxAddReports.SuspendLayout();
            this.grpBxCurrentRpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpBoxAddReports
            // 
            this.gpBoxAddReports.Controls.Add(this.grpBxCurrentRpt);
            this.gpBoxAddReports.Controls.Add(this.lblRptFilename);
            this.gpBoxAddReports.Controls.Add(this.lvFilenames);
            resources.ApplyResources(this.gpBoxAddReports, "gpBoxAddReports");
            this.gpBoxAddReports.Name = "gpBoxAddReports";
            this.gpBoxAddReports.TabStop = false;
            // 
            // grpBxCurrentRpt
            // 
            this.grpBxCurrentRpt.Controls.Add(this.chkbxsPackages);
            this.grpBxCurrentRpt.Controls.Add(this.txtbxRptTitle);
            this.grpBxCurrentRpt.Controls.Add(this.lblPackages);
            this.grpBxCurrentRpt.Controls.Add(this.lblRptTitle);
            resources.ApplyResources(this.grpBxCurrentRpt, "grpBxCurrentRpt");
            this.grpBxCurrentRpt.Name = "grpBxCurrentRpt";
            this.grpBxCurrentRpt.TabStop = false;
            // 
            // chkbxsPackages
            // 
            this.chkbxsPackages.CheckOnClick = true;
            this.chkbxsPackages.FormattingEnabled = true;
            this.chkbxsPackages.Items.AddRange(new object[] {
            resources.GetString("chkbxsPackages.Items"),
            resources.GetString("chkbxsPackages.Items1"),
            resources.GetString("chkbxsPackages.Items2"),
            resources.GetString("chkbxsPackages.Items3"),
            resources.GetString("chkbxsPackages.Items4"),
            resources.GetString("chkbxsPackages.Items5"),
            resources.GetString("chkbxsPackages.Items6"),
            resources.GetString("chkbxsPackages.Items7"),
            resources.GetString("chkbxsPackages.Items8"),
            resources.GetString("chkbxsPackages.Items9"),
            resources.GetString("chkbxsPackages.Items10")});
            resources.ApplyResources(this.chkbxsPackages, "chkbxsPackages");
            this.chkbxsPackages.Name = "chkbxsPackages";
            this.chkbxsPackages.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkbxsPackages_ItemCheck);
            // 
            // txtbxRptTitle
            // 
            resources.ApplyResources(this.txtbxRptTitle, "txtbxRptTitle");
            this.txtbxRptTitle.Name = "txtbxRptTitle";
            this.txtbxRptTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtbxRptTitle_KeyPress);
            // 
            // lblPackages
            // 
            resources.ApplyResources(this.lblPackages, "lblPackages");
            this.lblPackages.Name = "lblPackages";
            // 
            // lblRptTitle
            // 
            resources.ApplyResources(this.lblRptTitle, "lblRptTitle");
            this.lblRptTitle.Name = "lblRptTitle";
            // 
            // lblRptFilename
            // 
            resources.ApplyResources(this.lblRptFilename, "lblRptFilename");
            this.lblRptFilename.Name = "lblRptFilename";
            // 
            // lvFilenames
            // 
            this.lvFilenames.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvFilenames.CausesValidation = false;
            this.lvFilenames.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lvFilenames.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFilenames.HideSelection = false;
            resources.ApplyResources(this.lvFilenames, "lvFilenames");
            this.lvFilenames.MultiSelect = false;
            this.lvFilenames.Name = "lvFilenames";
            this.lvFilenames.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFilenames.UseCompatibleStateImageBehavior = false;
            this.lvFilenames.View = System.Windows.Forms.View.List;
            this.lvFilenames.ItemActivate += new System.EventHandler(this.lvFilenames_ItemActivate);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // AddReport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.gpBoxAddReports);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddReport";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddReport_FormClosing);
            this.Load += new System.EventHandler(this.AddReport_Load);
            this.gpBoxAddReports.ResumeLayout(false);
            this.gpBoxAddReports.PerformLayout();
            this.grpBxCurrentRpt.ResumeLayout(false);
            this.grpBxCurrentRpt.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gpBoxAddReports;
        private System.Windows.Forms.TextBox txtbxRptTitle;
        private System.Windows.Forms.CheckedListBox chkbxsPackages;
        private System.Windows.Forms.Label lblRptTitle;
        private System.Windows.Forms.Label lblRptFilename;
        private System.Windows.Forms.ListView lvFilenames;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblPackages;
        private System.Windows.Forms.GroupBox grpBxCurrentRpt;


    }
}
