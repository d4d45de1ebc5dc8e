/*
 * Builds a Connecticut interview screen that collects property tax details for a residence and two
 * autos, plus a yes/no e-file choice. It moves those values to and from a CTLogic object through
 * the Data property. The getter builds a fresh CTLogic from the current control text on each call.
 * The setter casts the incoming XMLBean to CTLogic and copies its fields back into the controls.
 * The constructor calls InitializeComponent, which creates those controls, so it must run before
 * Data is read or written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public class CT : Screens.TitleInterviewPanel
    {
        /// <summary>
        /// The same key is assigned to the control's Name in InitializeComponent.
        /// </summary>
        public const string SCREEN_KEY = "CT";
        /// <summary>
        /// Holds the CTLogic last built by the getter or passed to the setter; each get replaces
        /// it.
        /// </summary>
        CTLogic data;

        private GroupBox groupPropertyTax;
        private GroupBox groupBox3;
        private TextBox txtPropDescription_Auto2;
        private TextBox txtTownOrDistrict_Auto2;
        private Label label7;
        private TextBox txtAmtPaidAuto2;
        private Label label8;
        private MaskedTextBox maskedTxtboxDatesPaid_Auto2_2;
        private Label label9;
        private MaskedTextBox maskedTxtboxDatesPaid_Auto2_1;
        private Label label10;
        private GroupBox groupBox2;
        private Label label6;
        private MaskedTextBox maskedTxtboxDatesPaid_Auto1_2;
        private MaskedTextBox maskedTxtboxDatesPaid_Auto1_1;
        private TextBox txtAmtPaidAuto1;
        private TextBox txtPropDescription_Auto1;
        private TextBox txtTownOrDistrict_Auto1;
        private Label label3;
        private Label label4;
        private Label label5;
        private GroupBox groupBox1;
        private Label lblPropTaxAmtPaid;
        private TextBox txtAmtPaidResidence;
        private MaskedTextBox maskedTxtboxDatesPaid_Residence2;
        private MaskedTextBox maskedTxtboxDatesPaid_Residence1;
        private Label label2;
        private TextBox txtPropDescription_Residence;
        private Label label1;
        private Label lblTownOrDistrict;
        private TextBox txtTownOrDistrict_Residence;
        private GroupBox groupEfile;
        private RadioButton radioBtnEfile_No;
        private RadioButton radioBtnEfile_Yes;
        private Label lblEfileThisReturn;
        private System.ComponentModel.IContainer components = null;

        public CT()
        {
            InitializeComponent();
        }

        public override XMLBean Data
        {
            get
            {
                // A new object is created on every get, so the caller receives a snapshot. Later
                // edits to it do not reach the controls unless it is passed back through the
                // setter.
                data = new CTLogic();
                data.TownOrDistrict_Residence = this.txtTownOrDistrict_Residence.Text;
                data.PropertyDescription_Residence = this.txtPropDescription_Residence.Text;
                // Dates are copied as the masked box's text, as strings; no date parsing happens
                // here.
                data.DatePaid_1_Residence = this.maskedTxtboxDatesPaid_Residence1.Text;
                data.DatePaid_2_Residence = this.maskedTxtboxDatesPaid_Residence2.Text;
                data.AmountPaid_Residence = this.txtAmtPaidResidence.Text;

                data.TownOrDistrict_Auto1 = this.txtTownOrDistrict_Auto1.Text;
                data.PropertyDescription_Auto1 = this.txtPropDescription_Auto1.Text;
                data.DatePaid_1_Auto1 = this.maskedTxtboxDatesPaid_Auto1_1.Text;
                data.DatePaid_2_Auto1 = this.maskedTxtboxDatesPaid_Auto1_2.Text;
                data.AmountPaid_Auto1 = this.txtAmtPaidAuto1.Text;

                data.TownOrDistrict_Auto2 = this.txtTownOrDistrict_Auto2.Text;
                data.PropertyDescription_Auto2 = this.txtPropDescription_Auto2.Text;
                data.DatePaid_1_Auto2 = this.maskedTxtboxDatesPaid_Auto2_1.Text;
                data.DatePaid_2_Auto2 = this.maskedTxtboxDatesPaid_Auto2_2.Text;
                data.AmountPaid_Auto2 = this.txtAmtPaidAuto2.Text;

                // Only the Yes button is read, so a checked No and a state with neither button
                // checked both give false.
                data.DoYouWantToEfile = radioBtnEfile_Yes.Checked;

                return data;
            }
            set
            {
                // value must be a CTLogic; any other XMLBean type makes this cast throw.
                data = (CTLogic)value;
                this.txtTownOrDistrict_Residence.Text = data.TownOrDistrict_Residence;
                this.txtPropDescription_Residence.Text = data.PropertyDescription_Residence;
                this.maskedTxtboxDatesPaid_Residence1.Text = data.DatePaid_1_Residence;
                this.maskedTxtboxDatesPaid_Residence2.Text = data.DatePaid_2_Residence;
                this.txtAmtPaidResidence.Text = data.AmountPaid_Residence;

                this.txtTownOrDistrict_Auto1.Text = data.TownOrDistrict_Auto1;
                this.txtPropDescription_Auto1.Text = data.PropertyDescription_Auto1;
                this.maskedTxtboxDatesPaid_Auto1_1.Text = data.DatePaid_1_Auto1;
                this.maskedTxtboxDatesPaid_Auto1_2.Text = data.DatePaid_2_Auto1;
                this.txtAmtPaidAuto1.Text = data.AmountPaid_Auto1;

                this.txtTownOrDistrict_Auto2.Text = data.TownOrDistrict_Auto2;
                this.txtPropDescription_Auto2.Text = data.PropertyDescription_Auto2;
                this.maskedTxtboxDatesPaid_Auto2_1.Text = data.DatePaid_1_Auto2;
                this.maskedTxtboxDatesPaid_Auto2_2.Text = data.DatePaid_2_Auto2;
                this.txtAmtPaidAuto2.Text = data.AmountPaid_Auto2;

                // Both buttons are set so that exactly one ends up checked: false shows No instead
                // of leaving neither button selected.
                radioBtnEfile_Yes.Checked = data.DoYouWantToEfile;
                radioBtnEfile_No.Checked = !data.DoYouWantToEfile;
            }
        }

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, before the base panel is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the base panels and the group boxes while controls are created
        /// and nested, then resumed at the end. Town and description fields accept 9 characters,
        /// amounts accept 10, and dates use the 00/00/0000 mask. Each SetChildIndex call with 0
        /// moves that control to the front, so lblTitle, set last, ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupPropertyTax = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtPropDescription_Auto2 = new System.Windows.Forms.TextBox();
            this.txtTownOrDistrict_Auto2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtAmtPaidAuto2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.maskedTxtboxDatesPaid_Auto2_2 = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.maskedTxtboxDatesPaid_Auto2_1 = new System.Windows.Forms.MaskedTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.maskedTxtboxDatesPaid_Auto1_2 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTxtboxDatesPaid_Auto1_1 = new System.Windows.Forms.MaskedTextBox();
            this.txtAmtPaidAuto1 = new System.Windows.Forms.TextBox();
            this.txtPropDescription_Auto1 = new System.Windows.Forms.TextBox();
            this.txtTownOrDistrict_Auto1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblPropTaxAmtPaid = new System.Windows.Forms.Label();
            this.txtAmtPaidResidence = new System.Windows.Forms.TextBox();
            this.maskedTxtboxDatesPaid_Residence2 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTxtboxDatesPaid_Residence1 = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPropDescription_Residence = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTownOrDistrict = new System.Windows.Forms.Label();
            this.txtTownOrDistrict_Residence = new System.Windows.Forms.TextBox();
            this.groupEfile = new System.Windows.Forms.GroupBox();
            this.radioBtnEfile_No = new System.Windows.Forms.RadioButton();
            this.radioBtnEfile_Yes = new System.Windows.Forms.RadioButton();
            this.lblEfileThisReturn = new System.Windows.Forms.Label();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.groupPropertyTax.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupEfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(190, 18);
            this.lblTitle.Text = "Connecticut State Interview:";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 395);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.lblEfileThisReturn);
            this.dataPanel.Controls.Add(this.groupEfile);
            this.dataPanel.Controls.Add(this.groupPropertyTax);
            this.dataPanel.Size = new System.Drawing.Size(452, 371);
            this.dataPanel.Controls.SetChildIndex(this.groupPropertyTax, 0);
            this.dataPanel.Controls.SetChildIndex(this.groupEfile, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblEfileThisReturn, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 395);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(458, 376);
            // 
            // groupPropertyTax
            // 
            this.groupPropertyTax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupPropertyTax.Controls.Add(this.groupBox3);
            this.groupPropertyTax.Controls.Add(this.groupBox2);
            this.groupPropertyTax.Controls.Add(this.groupBox1);
            this.groupPropertyTax.Location = new System.Drawing.Point(14, 87);
            this.groupPropertyTax.Name = "groupPropertyTax";
            this.groupPropertyTax.Size = new System.Drawing.Size(416, 439);
            this.groupPropertyTax.TabIndex = 2;
            this.groupPropertyTax.TabStop = false;
            this.groupPropertyTax.Text = "Property Tax";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtPropDescription_Auto2);
            this.groupBox3.Controls.Add(this.txtTownOrDistrict_Auto2);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.txtAmtPaidAuto2);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.maskedTxtboxDatesPaid_Auto2_2);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.maskedTxtboxDatesPaid_Auto2_1);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Location = new System.Drawing.Point(6, 294);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(400, 130);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Auto 2";
            // 
            // txtPropDescription_Auto2
            // 
            this.txtPropDescription_Auto2.Location = new System.Drawing.Point(129, 65);
            this.txtPropDescription_Auto2.MaxLength = 9;
            this.txtPropDescription_Auto2.Name = "txtPropDescription_Auto2";
            this.txtPropDescription_Auto2.Size = new System.Drawing.Size(149, 23);
            this.txtPropDescription_Auto2.TabIndex = 25;
            // 
            // txtTownOrDistrict_Auto2
            // 
            this.txtTownOrDistrict_Auto2.Location = new System.Drawing.Point(129, 36);
            this.txtTownOrDistrict_Auto2.MaxLength = 9;
            this.txtTownOrDistrict_Auto2.Name = "txtTownOrDistrict_Auto2";
            this.txtTownOrDistrict_Auto2.Size = new System.Drawing.Size(149, 23);
            this.txtTownOrDistrict_Auto2.TabIndex = 24;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(295, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 17);
            this.label7.TabIndex = 23;
            this.label7.Text = "Date(s) paid:";
            // 
            // txtAmtPaidAuto2
            // 
            this.txtAmtPaidAuto2.Location = new System.Drawing.Point(129, 94);
            this.txtAmtPaidAuto2.MaxLength = 10;
            this.txtAmtPaidAuto2.Name = "txtAmtPaidAuto2";
            this.txtAmtPaidAuto2.Size = new System.Drawing.Size(100, 23);
            this.txtAmtPaidAuto2.TabIndex = 15;
            this.txtAmtPaidAuto2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(35, 97);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 17);
            this.label8.TabIndex = 22;
            this.label8.Text = "Amount Paid";
            // 
            // maskedTxtboxDatesPaid_Auto2_2
            // 
            this.maskedTxtboxDatesPaid_Auto2_2.Location = new System.Drawing.Point(298, 68);
            this.maskedTxtboxDatesPaid_Auto2_2.Mask = "00/00/0000";
            this.maskedTxtboxDatesPaid_Auto2_2.Name = "maskedTxtboxDatesPaid_Auto2_2";
            this.maskedTxtboxDatesPaid_Auto2_2.Size = new System.Drawing.Size(86, 23);
            this.maskedTxtboxDatesPaid_Auto2_2.TabIndex = 14;
            this.maskedTxtboxDatesPaid_Auto2_2.ValidatingType = typeof(System.DateTime);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(40, 68);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(83, 17);
            this.label9.TabIndex = 21;
            this.label9.Text = "Description:";
            // 
            // maskedTxtboxDatesPaid_Auto2_1
            // 
            this.maskedTxtboxDatesPaid_Auto2_1.Location = new System.Drawing.Point(298, 36);
            this.maskedTxtboxDatesPaid_Auto2_1.Mask = "00/00/0000";
            this.maskedTxtboxDatesPaid_Auto2_1.Name = "maskedTxtboxDatesPaid_Auto2_1";
            this.maskedTxtboxDatesPaid_Auto2_1.Size = new System.Drawing.Size(86, 23);
            this.maskedTxtboxDatesPaid_Auto2_1.TabIndex = 13;
            this.maskedTxtboxDatesPaid_Auto2_1.ValidatingType = typeof(System.DateTime);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 39);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(108, 17);
            this.label10.TabIndex = 20;
            this.label10.Text = "Town or district:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.maskedTxtboxDatesPaid_Auto1_2);
            this.groupBox2.Controls.Add(this.maskedTxtboxDatesPaid_Auto1_1);
            this.groupBox2.Controls.Add(this.txtAmtPaidAuto1);
            this.groupBox2.Controls.Add(this.txtPropDescription_Auto1);
            this.groupBox2.Controls.Add(this.txtTownOrDistrict_Auto1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(6, 158);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 130);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Auto 1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(295, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 17);
            this.label6.TabIndex = 19;
            this.label6.Text = "Date(s) paid:";
            // 
            // maskedTxtboxDatesPaid_Auto1_2
            // 
            this.maskedTxtboxDatesPaid_Auto1_2.Location = new System.Drawing.Point(299, 64);
            this.maskedTxtboxDatesPaid_Auto1_2.Mask = "00/00/0000";
            this.maskedTxtboxDatesPaid_Auto1_2.Name = "maskedTxtboxDatesPaid_Auto1_2";
            this.maskedTxtboxDatesPaid_Auto1_2.Size = new System.Drawing.Size(86, 23);
            this.maskedTxtboxDatesPaid_Auto1_2.TabIndex = 18;
            this.maskedTxtboxDatesPaid_Auto1_2.ValidatingType = typeof(System.DateTime);
            // 
            // maskedTxtboxDatesPaid_Auto1_1
            // 
            this.maskedTxtboxDatesPaid_Auto1_1.Location = new System.Drawing.Point(298, 35);
            this.maskedTxtboxDatesPaid_Auto1_1.Mask = "00/00/0000";
            this.maskedTxtboxDatesPaid_Auto1_1.Name = "maskedTxtboxDatesPaid_Auto1_1";
            this.maskedTxtboxDatesPaid_Auto1_1.Size = new System.Drawing.Size(86, 23);
            this.maskedTxtboxDatesPaid_Auto1_1.TabIndex = 17;
            this.maskedTxtboxDatesPaid_Auto1_1.ValidatingType = typeof(System.DateTime);
            // 
            // txtAmtPaidAuto1
            // 
            this.txtAmtPaidAuto1.Location = new System.Drawing.Point(129, 93);
            this.txtAmtPaidAuto1.MaxLength = 10;
            this.txtAmtPaidAuto1.Name = "txtAmtPaidAuto1";
            this.txtAmtPaidAuto1.Size = new System.Drawing.Size(100, 23);
            this.txtAmtPaidAuto1.TabIndex = 16;
            this.txtAmtPaidAuto1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtPropDescription_Auto1
            // 
            this.txtPropDescription_Auto1.Location = new System.Drawing.Point(129, 64);
            this.txtPropDescription_Auto1.MaxLength = 9;
            this.txtPropDescription_Auto1.Name = "txtPropDescription_Auto1";
            this.txtPropDescription_Auto1.Size = new System.Drawing.Size(149, 23);
            this.txtPropDescription_Auto1.TabIndex = 15;
            // 
            // txtTownOrDistrict_Auto1
            // 
            this.txtTownOrDistrict_Auto1.Location = new System.Drawing.Point(129, 35);
            this.txtTownOrDistrict_Auto1.MaxLength = 9;
            this.txtTownOrDistrict_Auto1.Name = "txtTownOrDistrict_Auto1";
            this.txtTownOrDistrict_Auto1.Size = new System.Drawing.Size(149, 23);
            this.txtTownOrDistrict_Auto1.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 17);
            this.label3.TabIndex = 13;
            this.label3.Text = "Amount Paid";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 17);
            this.label4.TabIndex = 12;
            this.label4.Text = "Description:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 17);
            this.label5.TabIndex = 11;
            this.label5.Text = "Town or district:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblPropTaxAmtPaid);
            this.groupBox1.Controls.Add(this.txtAmtPaidResidence);
            this.groupBox1.Controls.Add(this.maskedTxtboxDatesPaid_Residence2);
            this.groupBox1.Controls.Add(this.maskedTxtboxDatesPaid_Residence1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtPropDescription_Residence);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lblTownOrDistrict);
            this.groupBox1.Controls.Add(this.txtTownOrDistrict_Residence);
            this.groupBox1.Location = new System.Drawing.Point(6, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 130);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Residence";
            // 
            // lblPropTaxAmtPaid
            // 
            this.lblPropTaxAmtPaid.AutoSize = true;
            this.lblPropTaxAmtPaid.Location = new System.Drawing.Point(35, 95);
            this.lblPropTaxAmtPaid.Name = "lblPropTaxAmtPaid";
            this.lblPropTaxAmtPaid.Size = new System.Drawing.Size(88, 17);
            this.lblPropTaxAmtPaid.TabIndex = 10;
            this.lblPropTaxAmtPaid.Text = "Amount Paid";
            // 
            // txtAmtPaidResidence
            // 
            this.txtAmtPaidResidence.Location = new System.Drawing.Point(129, 92);
            this.txtAmtPaidResidence.MaxLength = 10;
            this.txtAmtPaidResidence.Name = "txtAmtPaidResidence";
            this.txtAmtPaidResidence.Size = new System.Drawing.Size(100, 23);
            this.txtAmtPaidResidence.TabIndex = 9;
            this.txtAmtPaidResidence.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // maskedTxtboxDatesPaid_Residence2
            // 
            this.maskedTxtboxDatesPaid_Residence2.Location = new System.Drawing.Point(298, 63);
            this.maskedTxtboxDatesPaid_Residence2.Mask = "00/00/0000";
            this.maskedTxtboxDatesPaid_Residence2.Name = "maskedTxtboxDatesPaid_Residence2";
            this.maskedTxtboxDatesPaid_Residence2.Size = new System.Drawing.Size(86, 23);
            this.maskedTxtboxDatesPaid_Residence2.TabIndex = 8;
            this.maskedTxtboxDatesPaid_Residence2.ValidatingType = typeof(System.DateTime);
            // 
            // maskedTxtboxDatesPaid_Residence1
            // 
            this.maskedTxtboxDatesPaid_Residence1.Location = new System.Drawing.Point(298, 34);
            this.maskedTxtboxDatesPaid_Residence1.Mask = "00/00/0000";
            this.maskedTxtboxDatesPaid_Residence1.Name = "maskedTxtboxDatesPaid_Residence1";
            this.maskedTxtboxDatesPaid_Residence1.Size = new System.Drawing.Size(86, 23);
            this.maskedTxtboxDatesPaid_Residence1.TabIndex = 7;
            this.maskedTxtboxDatesPaid_Residence1.ValidatingType = typeof(System.DateTime);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(295, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 17);
            this.label2.TabIndex = 6;
            this.label2.Text = "Date(s) paid:";
            // 
            // txtPropDescription_Residence
            // 
            this.txtPropDescription_Residence.Location = new System.Drawing.Point(129, 63);
            this.txtPropDescription_Residence.MaxLength = 9;
            this.txtPropDescription_Residence.Name = "txtPropDescription_Residence";
            this.txtPropDescription_Residence.Size = new System.Drawing.Size(149, 23);
            this.txtPropDescription_Residence.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Description:";
            // 
            // lblTownOrDistrict
            // 
            this.lblTownOrDistrict.AutoSize = true;
            this.lblTownOrDistrict.Location = new System.Drawing.Point(15, 37);
            this.lblTownOrDistrict.Name = "lblTownOrDistrict";
            this.lblTownOrDistrict.Size = new System.Drawing.Size(108, 17);
            this.lblTownOrDistrict.TabIndex = 3;
            this.lblTownOrDistrict.Text = "Town or district:";
            // 
            // txtTownOrDistrict_Residence
            // 
            this.txtTownOrDistrict_Residence.Location = new System.Drawing.Point(129, 34);
            this.txtTownOrDistrict_Residence.MaxLength = 9;
            this.txtTownOrDistrict_Residence.Name = "txtTownOrDistrict_Residence";
            this.txtTownOrDistrict_Residence.Size = new System.Drawing.Size(149, 23);
            this.txtTownOrDistrict_Residence.TabIndex = 2;
            // 
            // groupEfile
            // 
            this.groupEfile.Controls.Add(this.radioBtnEfile_No);
            this.groupEfile.Controls.Add(this.radioBtnEfile_Yes);
            this.groupEfile.Location = new System.Drawing.Point(319, 39);
            this.groupEfile.Name = "groupEfile";
            this.groupEfile.Size = new System.Drawing.Size(114, 42);
            this.groupEfile.TabIndex = 1;
            this.groupEfile.TabStop = false;
            // 
            // radioBtnEfile_No
            // 
            this.radioBtnEfile_No.AutoSize = true;
            this.radioBtnEfile_No.Location = new System.Drawing.Point(62, 13);
            this.radioBtnEfile_No.Name = "radioBtnEfile_No";
            this.radioBtnEfile_No.Size = new System.Drawing.Size(44, 21);
            this.radioBtnEfile_No.TabIndex = 1;
            this.radioBtnEfile_No.TabStop = true;
            this.radioBtnEfile_No.Text = "No";
            this.radioBtnEfile_No.UseVisualStyleBackColor = true;
            // 
            // radioBtnEfile_Yes
            // 
            this.radioBtnEfile_Yes.AutoSize = true;
            this.radioBtnEfile_Yes.Location = new System.Drawing.Point(6, 13);
            this.radioBtnEfile_Yes.Name = "radioBtnEfile_Yes";
            this.radioBtnEfile_Yes.Size = new System.Drawing.Size(50, 21);
            this.radioBtnEfile_Yes.TabIndex = 0;
            this.radioBtnEfile_Yes.TabStop = true;
            this.radioBtnEfile_Yes.Text = "Yes";
            this.radioBtnEfile_Yes.UseVisualStyleBackColor = true;
            // 
            // lblEfileThisReturn
            // 
            this.lblEfileThisReturn.AutoSize = true;
            this.lblEfileThisReturn.Location = new System.Drawing.Point(27, 52);
            this.lblEfileThisReturn.Name = "lblEfileThisReturn";
            this.lblEfileThisReturn.Size = new System.Drawing.Size(286, 17);
            this.lblEfileThisReturn.TabIndex = 4;
            this.lblEfileThisReturn.Text = "Do you want to electronically file this return?";
            // 
            // CT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = true;
            this.Name = SCREEN_KEY;
            this.Size = new System.Drawing.Size(495, 428);
            this.Title = "Connecticut State Interview:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.groupPropertyTax.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupEfile.ResumeLayout(false);
            this.groupEfile.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
