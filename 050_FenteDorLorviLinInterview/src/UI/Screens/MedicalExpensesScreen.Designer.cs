using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    partial class MedicalExpensesScreen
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
            this.lblMedicalInsurance = new System.Windows.Forms.Label();
            this.txtMedicalInsurance = new System.Windows.Forms.TextBox();
            this.lblDoctors = new System.Windows.Forms.Label();
            this.txtDoctors = new System.Windows.Forms.TextBox();
            this.lblPrescriptionDrugs = new System.Windows.Forms.Label();
            this.txtPrescriptionDrugs = new System.Windows.Forms.TextBox();
            this.lblMilesMedicalTreatment = new System.Windows.Forms.Label();
            this.txMedicalMiles = new System.Windows.Forms.TextBox();
            this.lblMiles = new System.Windows.Forms.Label();
            this.lblOtherMiles = new System.Windows.Forms.Label();
            this.txtOtherMiles = new System.Windows.Forms.TextBox();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 227);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.txtOtherMiles);
            this.dataPanel.Controls.Add(this.lblMedicalInsurance);
            this.dataPanel.Controls.Add(this.lblOtherMiles);
            this.dataPanel.Controls.Add(this.lblMiles);
            this.dataPanel.Controls.Add(this.txMedicalMiles);
            this.dataPanel.Controls.Add(this.lblMilesMedicalTreatment);
            this.dataPanel.Controls.Add(this.txtMedicalInsurance);
            this.dataPanel.Controls.Add(this.lblPrescriptionDrugs);
            this.dataPanel.Controls.Add(this.txtDoctors);
            this.dataPanel.Controls.Add(this.lblDoctors);
            this.dataPanel.Controls.Add(this.txtPrescriptionDrugs);
            this.dataPanel.Size = new System.Drawing.Size(453, 200);
            this.dataPanel.Controls.SetChildIndex(this.txtPrescriptionDrugs, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblDoctors, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtDoctors, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblPrescriptionDrugs, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtMedicalInsurance, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblMilesMedicalTreatment, 0);
            this.dataPanel.Controls.SetChildIndex(this.txMedicalMiles, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblMiles, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblOtherMiles, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblMedicalInsurance, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtOtherMiles, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 227);
            // 
            // panelContents
            // 
            this.panelContents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(460, 208);
            // 
            // lblMedicalInsurance
            // 
            this.lblMedicalInsurance.AutoSize = true;
            this.lblMedicalInsurance.Location = new System.Drawing.Point(24, 50);
            this.lblMedicalInsurance.Name = "lblMedicalInsurance";
            this.lblMedicalInsurance.Size = new System.Drawing.Size(122, 17);
            this.lblMedicalInsurance.TabIndex = 0;
            this.lblMedicalInsurance.Text = "Medical Insurance";
            // 
            // txtMedicalInsurance
            // 
            this.txtMedicalInsurance.AccessibleDescription = "Medical Insurance amount";
            this.txtMedicalInsurance.AccessibleName = "";
            this.txtMedicalInsurance.Location = new System.Drawing.Point(344, 47);
            this.txtMedicalInsurance.MaxLength = 10;
            this.txtMedicalInsurance.Name = "txtMedicalInsurance";
            this.txtMedicalInsurance.Size = new System.Drawing.Size(100, 23);
            this.txtMedicalInsurance.TabIndex = 1;
            this.txtMedicalInsurance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDoctors
            // 
            this.lblDoctors.AutoSize = true;
            this.lblDoctors.Location = new System.Drawing.Point(24, 76);
            this.lblDoctors.Name = "lblDoctors";
            this.lblDoctors.Size = new System.Drawing.Size(227, 17);
            this.lblDoctors.TabIndex = 2;
            this.lblDoctors.Text = "Doctors, dentists, hospital, glasses";
            // 
            // txtDoctors
            // 
            this.txtDoctors.AccessibleDescription = "Doctors, dentists, hospital, glasses amount";
            this.txtDoctors.AccessibleName = "";
            this.txtDoctors.Location = new System.Drawing.Point(344, 73);
            this.txtDoctors.MaxLength = 10;
            this.txtDoctors.Name = "txtDoctors";
            this.txtDoctors.Size = new System.Drawing.Size(100, 23);
            this.txtDoctors.TabIndex = 3;
            this.txtDoctors.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblPrescriptionDrugs
            // 
            this.lblPrescriptionDrugs.Location = new System.Drawing.Point(24, 99);
            this.lblPrescriptionDrugs.Name = "lblPrescriptionDrugs";
            this.lblPrescriptionDrugs.Size = new System.Drawing.Size(314, 40);
            this.lblPrescriptionDrugs.TabIndex = 4;
            this.lblPrescriptionDrugs.Text = "Prescription drugs, insulin, and non prescription medical supplies, such as crutch" +
    "es";
            // 
            // txtPrescriptionDrugs
            // 
            this.txtPrescriptionDrugs.AccessibleDescription = "Prescription drugs, insulin, and non prescription medical supplies amount";
            this.txtPrescriptionDrugs.Location = new System.Drawing.Point(344, 99);
            this.txtPrescriptionDrugs.MaxLength = 10;
            this.txtPrescriptionDrugs.Name = "txtPrescriptionDrugs";
            this.txtPrescriptionDrugs.Size = new System.Drawing.Size(100, 23);
            this.txtPrescriptionDrugs.TabIndex = 5;
            this.txtPrescriptionDrugs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblMilesMedicalTreatment
            // 
            this.lblMilesMedicalTreatment.AccessibleDescription = "";
            this.lblMilesMedicalTreatment.Location = new System.Drawing.Point(24, 149);
            this.lblMilesMedicalTreatment.Name = "lblMilesMedicalTreatment";
            this.lblMilesMedicalTreatment.Size = new System.Drawing.Size(82, 45);
            this.lblMilesMedicalTreatment.TabIndex = 6;
            this.lblMilesMedicalTreatment.Text = "For medical treatment:";
            // 
            // txMedicalMiles
            // 
            this.txMedicalMiles.AccessibleDescription = "Miles driven for medical treatment";
            this.txMedicalMiles.Location = new System.Drawing.Point(112, 161);
            this.txMedicalMiles.MaxLength = 6;
            this.txMedicalMiles.Name = "txMedicalMiles";
            this.txMedicalMiles.Size = new System.Drawing.Size(52, 23);
            this.txMedicalMiles.TabIndex = 7;
            this.txMedicalMiles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblMiles
            // 
            this.lblMiles.AutoSize = true;
            this.lblMiles.Location = new System.Drawing.Point(170, 164);
            this.lblMiles.Name = "lblMiles";
            this.lblMiles.Size = new System.Drawing.Size(83, 17);
            this.lblMiles.TabIndex = 11;
            this.lblMiles.Text = "miles driven";
            // 
            // lblOtherMiles
            // 
            this.lblOtherMiles.AccessibleDescription = "";
            this.lblOtherMiles.Location = new System.Drawing.Point(281, 149);
            this.lblOtherMiles.Name = "lblOtherMiles";
            this.lblOtherMiles.Size = new System.Drawing.Size(105, 42);
            this.lblOtherMiles.TabIndex = 8;
            this.lblOtherMiles.Text = "              Other \r\ntransportation:";
            // 
            // txtOtherMiles
            // 
            this.txtOtherMiles.AccessibleDescription = "Other transportation amount miles driven";
            this.txtOtherMiles.Location = new System.Drawing.Point(392, 158);
            this.txtOtherMiles.MaxLength = 6;
            this.txtOtherMiles.Name = "txtOtherMiles";
            this.txtOtherMiles.Size = new System.Drawing.Size(52, 23);
            this.txtOtherMiles.TabIndex = 9;
            this.txtOtherMiles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // MedicalExpensesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MedicalExpensesScreen";
            this.Size = new System.Drawing.Size(490, 260);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Label lblMedicalInsurance;
        private Label lblPrescriptionDrugs;
        private TextBox txtMedicalInsurance;
        private TextBox txtPrescriptionDrugs;
        private TextBox txtDoctors;
        private Label lblDoctors;
        private TextBox txtOtherMiles;
        private Label lblOtherMiles;
        private Label lblMiles;
        private TextBox txMedicalMiles;
        private Label lblMilesMedicalTreatment;
    }
}
