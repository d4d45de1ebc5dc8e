/*
 * Presents five filing statuses as radio buttons and converts between the checked button and a
 * FilingStatus object through the Data property. Reading Data builds a new object from the checked
 * button, and writing Data checks the button that matches the stored value. Checking head of
 * household also sets the dependents screen's "any dependents" answer to yes. The contents panel's
 * Validating handler blocks leaving the screen until a status is picked, and onActivate moves
 * focus to the first option while none is.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Properties;
using System.ComponentModel;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    public class FilingStatusScreen : TitleInterviewPanel
    {
        public const string SCREEN_KEY = "FILING_STATUS_SCREEN";

        /// <summary>
        /// Replaced on every get and every set of Data, so it holds whichever object was last built
        /// or assigned.
        /// </summary>
        private FilingStatus data;
        private System.ComponentModel.IContainer components;
        private RadioButton rbSingle;
        private RadioButton rbQualifiedWidower;
        private Button btnHelpMe;
        private RadioButton rbHeadOfHousehold;
        private RadioButton rbFilingJointly;
        private RadioButton rbMarriedFilingSeparately;

        public FilingStatusScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public override XMLBean Data
        {
            get
            {
                // A fresh object is built on each read. If no button is checked, none of the
                // assignments below runs and ClientFilingStatus keeps the value the new object
                // starts with.
                data = new FilingStatus();
                // All five buttons sit in dataPanel, so Windows Forms keeps at most one checked
                // and at most one of these independent ifs takes effect.
                if (rbFilingJointly.Checked)
                    data.ClientFilingStatus = (int)FilingStatus.FilingStatusEnum.MFJ;
                if (rbHeadOfHousehold.Checked)
                    data.ClientFilingStatus = (int)FilingStatus.FilingStatusEnum.HOH;
                if (rbMarriedFilingSeparately.Checked)
                    data.ClientFilingStatus = (int)FilingStatus.FilingStatusEnum.MFS;
                if (rbSingle.Checked)
                    data.ClientFilingStatus = (int)FilingStatus.FilingStatusEnum.S;
                if (rbQualifiedWidower.Checked)
                    data.ClientFilingStatus = (int)FilingStatus.FilingStatusEnum.QW;

                return data;
            }
            set
            {
                // The cast throws InvalidCastException if the value is not a FilingStatus.
                // Checking one button unchecks the others in the group.
                data = (FilingStatus)value;
                switch (data.ClientFilingStatus)
                {
                    case (int)FilingStatus.FilingStatusEnum.S:
                        rbSingle.Checked = true;
                        break;
                    case (int)FilingStatus.FilingStatusEnum.HOH:
                        rbHeadOfHousehold.Checked = true;
                        break;
                    case (int)FilingStatus.FilingStatusEnum.MFJ:
                        rbFilingJointly.Checked = true;
                        break;
                    case (int)FilingStatus.FilingStatusEnum.MFS:
                        rbMarriedFilingSeparately.Checked = true;
                        break;
                    case (int)FilingStatus.FilingStatusEnum.QW:
                        rbQualifiedWidower.Checked = true;
                        break;
                    // An unrecognized code clears every button. This leaves the screen unselected,
                    // so the Validating handler will block moving on until the user picks a
                    // status.
                    default:
                        rbSingle.Checked = false;
                        rbHeadOfHousehold.Checked = false;
                        rbFilingJointly.Checked = false;
                        rbMarriedFilingSeparately.Checked = false;
                        rbQualifiedWidower.Checked = false;
                        break;

                }
            }
        }

        private void btnHelpMe_Click(object sender, EventArgs e)
        {
            // Passes the resource string to the shell, which opens it with its default handler.
            Process.Start(Resources.IrsFilingStatusAssistant);
        }

        private void rbHeadOfHousehold_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires when the button is unchecked as well as when it is checked, so
            // only the change to checked is acted on.
            if (((RadioButton)sender).Checked)
            {
                // Reads the dependents screen's data, sets the flag, and writes it back so that
                // screen's controls show the new answer. The write only happens when the flag was
                // false, so an existing yes is left untouched.
                Dependents dependentData = (Dependents)MainForm.DependentsScreen.Data;
                if (!dependentData.AnyDependents) //Default the dependents anwser as "Yes" if "Head of Housthold is cliecked"
                {
                    dependentData.AnyDependents = true;
                    MainForm.DependentsScreen.Data = dependentData;
                }
            }
        }
        /// <summary>
        /// Called when [activate].
        /// </summary>
        public override void onActivate()
        {
            // Focus goes to rbSingle only when nothing is selected. A screen that was already
            // filled in keeps its current focus.
            if (!FilingStatusIsSelected())
                rbSingle.Focus();
        }

        /// <summary>
        /// Handles the Validating event of the FilingStatusScreen control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void FilingStatusScreen_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This handler is attached to panelContents.Validating, not to the screen itself.
            if (!FilingStatusIsSelected())
            {
                SimplePanel.ShowValidationMessage("Please select a filing status");
                // Cancelling the event keeps focus inside the panel, so navigation away from the
                // screen does not proceed.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Filings the status is selected.
        /// </summary>
        /// <returns></returns>
        private bool FilingStatusIsSelected()
        {
            return rbSingle.Checked || rbHeadOfHousehold.Checked || rbFilingJointly.Checked || rbMarriedFilingSeparately.Checked || rbQualifiedWidower.Checked;
        }

        private void dataPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose call, not during finalization.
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
            this.rbSingle = new System.Windows.Forms.RadioButton();
            this.rbMarriedFilingSeparately = new System.Windows.Forms.RadioButton();
            this.rbFilingJointly = new System.Windows.Forms.RadioButton();
            this.rbHeadOfHousehold = new System.Windows.Forms.RadioButton();
            this.rbQualifiedWidower = new System.Windows.Forms.RadioButton();
            this.btnHelpMe = new System.Windows.Forms.Button();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleDescription = "Please choose your client\'s filing status:";
            this.lblTitle.AccessibleName = "Client\'s Filing Status screen";
            this.lblTitle.Size = new System.Drawing.Size(270, 18);
            this.lblTitle.Text = "Please choose your client\'s filing status:";
            // 
            // btnNext
            // 
            this.btnNext.AccessibleDescription = "";
            this.btnNext.AccessibleName = "";
            this.btnNext.Location = new System.Drawing.Point(96, 234);
            // 
            // dataPanel
            // 
            this.dataPanel.AccessibleDescription = "Please choose your client\'s filing status";
            this.dataPanel.AccessibleName = "Client\'s Filing Status screen";
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.rbSingle);
            this.dataPanel.Controls.Add(this.rbQualifiedWidower);
            this.dataPanel.Controls.Add(this.btnHelpMe);
            this.dataPanel.Controls.Add(this.rbHeadOfHousehold);
            this.dataPanel.Controls.Add(this.rbFilingJointly);
            this.dataPanel.Controls.Add(this.rbMarriedFilingSeparately);
            this.dataPanel.Size = new System.Drawing.Size(453, 209);
            this.dataPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.dataPanel_Paint);
            this.dataPanel.Controls.SetChildIndex(this.rbMarriedFilingSeparately, 0);
            this.dataPanel.Controls.SetChildIndex(this.rbFilingJointly, 0);
            this.dataPanel.Controls.SetChildIndex(this.rbHeadOfHousehold, 0);
            this.dataPanel.Controls.SetChildIndex(this.btnHelpMe, 0);
            this.dataPanel.Controls.SetChildIndex(this.rbQualifiedWidower, 0);
            this.dataPanel.Controls.SetChildIndex(this.rbSingle, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.AccessibleDescription = "";
            this.btnPrevious.AccessibleName = "";
            this.btnPrevious.Location = new System.Drawing.Point(15, 234);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(459, 215);
            this.panelContents.Validating += new System.ComponentModel.CancelEventHandler(this.FilingStatusScreen_Validating);
            // 
            // rbSingle
            // 
            this.rbSingle.AccessibleDescription = "Single";
            this.rbSingle.AccessibleName = "";
            this.rbSingle.AutoSize = true;
            this.rbSingle.Location = new System.Drawing.Point(37, 46);
            this.rbSingle.Name = "rbSingle";
            this.rbSingle.Size = new System.Drawing.Size(65, 21);
            this.rbSingle.TabIndex = 0;
            this.rbSingle.Text = "Single";
            this.rbSingle.UseVisualStyleBackColor = true;
            // 
            // rbMarriedFilingSeparately
            // 
            this.rbMarriedFilingSeparately.AccessibleDescription = "Married Filing Separately ";
            this.rbMarriedFilingSeparately.AccessibleName = "";
            this.rbMarriedFilingSeparately.AutoSize = true;
            this.rbMarriedFilingSeparately.Location = new System.Drawing.Point(37, 70);
            this.rbMarriedFilingSeparately.Name = "rbMarriedFilingSeparately";
            this.rbMarriedFilingSeparately.Size = new System.Drawing.Size(183, 21);
            this.rbMarriedFilingSeparately.TabIndex = 1;
            this.rbMarriedFilingSeparately.Text = "Married Filing Separately";
            this.rbMarriedFilingSeparately.UseVisualStyleBackColor = true;
            // 
            // rbFilingJointly
            // 
            this.rbFilingJointly.AccessibleDescription = "Married Filing Jointly";
            this.rbFilingJointly.AccessibleName = "";
            this.rbFilingJointly.AutoSize = true;
            this.rbFilingJointly.Location = new System.Drawing.Point(37, 92);
            this.rbFilingJointly.Name = "rbFilingJointly";
            this.rbFilingJointly.Size = new System.Drawing.Size(155, 21);
            this.rbFilingJointly.TabIndex = 2;
            this.rbFilingJointly.Text = "Married Filing Jointly";
            this.rbFilingJointly.UseVisualStyleBackColor = true;
            // 
            // rbHeadOfHousehold
            // 
            this.rbHeadOfHousehold.AccessibleDescription = "Head Of Household";
            this.rbHeadOfHousehold.AccessibleName = "";
            this.rbHeadOfHousehold.AutoSize = true;
            this.rbHeadOfHousehold.Location = new System.Drawing.Point(37, 115);
            this.rbHeadOfHousehold.Name = "rbHeadOfHousehold";
            this.rbHeadOfHousehold.Size = new System.Drawing.Size(148, 21);
            this.rbHeadOfHousehold.TabIndex = 3;
            this.rbHeadOfHousehold.Text = "Head of Household";
            this.rbHeadOfHousehold.UseVisualStyleBackColor = true;
            this.rbHeadOfHousehold.CheckedChanged += new System.EventHandler(this.rbHeadOfHousehold_CheckedChanged);
            // 
            // rbQualifiedWidower
            // 
            this.rbQualifiedWidower.AccessibleDescription = "Qualifying Widow(er) with Dependent Child";
            this.rbQualifiedWidower.AccessibleName = "";
            this.rbQualifiedWidower.AutoSize = true;
            this.rbQualifiedWidower.Location = new System.Drawing.Point(37, 138);
            this.rbQualifiedWidower.Name = "rbQualifiedWidower";
            this.rbQualifiedWidower.Size = new System.Drawing.Size(294, 21);
            this.rbQualifiedWidower.TabIndex = 4;
            this.rbQualifiedWidower.Text = "Qualifying Widow(er) with Dependent Child";
            this.rbQualifiedWidower.UseVisualStyleBackColor = true;
            // 
            // btnHelpMe
            // 
            this.btnHelpMe.AccessibleDescription = "Filing status help button";
            this.btnHelpMe.AccessibleName = "";
            this.btnHelpMe.Location = new System.Drawing.Point(27, 171);
            this.btnHelpMe.Name = "btnHelpMe";
            this.btnHelpMe.Size = new System.Drawing.Size(75, 25);
            this.btnHelpMe.TabIndex = 5;
            this.btnHelpMe.Text = "Help Me";
            this.btnHelpMe.UseVisualStyleBackColor = true;
            this.btnHelpMe.Click += new System.EventHandler(this.btnHelpMe_Click);
            // 
            // FilingStatusScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FilingStatusScreen";
            this.Size = new System.Drawing.Size(496, 271);
            this.Title = "Please choose your client\'s filing status:";
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
