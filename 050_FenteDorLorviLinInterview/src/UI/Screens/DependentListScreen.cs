/*
 * Shows up to four dependents as read-only rows and sends each Edit button to its own detail
 * screen. The dependents come from the main form's four detail screens through getDependent. The
 * Data setter and onActivate fill any empty slot with a blank DependentDetail and copy names, SSNs
 * and dates into the text boxes. The Data getter builds a new list from the detail screens rather
 * than from these boxes. onActivate writes into the field data, so Data must have been read or
 * assigned before the screen is first activated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using MainForm_msg = FenteDor.LorviLin.Interview.MainForm_msg;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>
    /// Screen keyed by SCREEN_KEY in the left menu. It only displays dependents, because every box
    /// is read-only and all editing happens on the detail screens.
    /// </summary>
    public class DependentListScreen : TitleInterviewPanel
    {
        /// <summary>
        /// This is the key of this screen's entry in the left menu.
        /// </summary>
        public const string SCREEN_KEY = "DEPENDENT_LIST_SCREEN";
        /// <summary>
        /// Holds the list built by the last Data get or set. onActivate replaces its four
        /// dependents in place, so it must not be null by then.
        /// </summary>
        private DependentList data;

        public DependentListScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reading and writing are not symmetric: the getter pulls from the detail screens, while
        /// the setter pushes into this screen's boxes.
        /// </summary>
        public override XMLBean Data
        {
            get
            {
                // Each read makes a new DependentList rooted at MainForm.DataDir, so any earlier
                // value of data is dropped.
                data = new DependentList(MainForm.DataDir);
                // Casting a null reference gives null, so a slot whose detail screen returns null
                // stays null here. Unlike the setter and onActivate, the getter does not replace
                // it with a blank.
                data.Dependent1 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN1");
                data.Dependent2 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN2");
                data.Dependent3 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN3");
                data.Dependent4 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN4");
               
                return data;    
            }
            set
            {
                data = (DependentList)value;

                // Blank details lettered 'A' to 'D' stand in for missing slots, so the text
                // assignments below never read from a null dependent.
                if (data.Dependent1 == null)
                    data.Dependent1 = new DependentDetail('A');

                if (data.Dependent2 == null)
                    data.Dependent2 = new DependentDetail('B');

                if (data.Dependent3 == null)
                    data.Dependent3 = new DependentDetail('C');

                if (data.Dependent4 == null)
                    data.Dependent4 = new DependentDetail('D');

                txtFirstName1.Text = data.Dependent1.FirstName;
                txtLastName1.Text = data.Dependent1.LastName;
                txtSSN1.Text = data.Dependent1.SocialSecurityNo;

                // Only a date that passes isValidDate is shown; any other value clears the box.
                // The format matches the 00/00/0000 mask, so 7 March 2010 shows as 03/07/2010.
                if (TWIValidate.isValidDate(data.Dependent1.DateOfBirth))
                {
                    txtDOB1.Text = data.Dependent1.DateOfBirth.ToString("MM/dd/yyyy");
                }
                else
                {
                    txtDOB1.Text = "";
                }

                txtFirstName2.Text = data.Dependent2.FirstName;
                txtLastName2.Text = data.Dependent2.LastName;
                txtSSN2.Text = data.Dependent2.SocialSecurityNo;

                if (TWIValidate.isValidDate(data.Dependent2.DateOfBirth))
                {
                    txtDOB2.Text = data.Dependent2.DateOfBirth.ToString("MM/dd/yyyy");
                }
                else
                {
                    txtDOB2.Text = "";
                }

                txtFirstName3.Text = data.Dependent3.FirstName;
                txtLastName3.Text = data.Dependent3.LastName;
                txtSSN3.Text = data.Dependent3.SocialSecurityNo;

                if (TWIValidate.isValidDate(data.Dependent3.DateOfBirth))
                {
                    txtDOB3.Text = data.Dependent3.DateOfBirth.ToString("MM/dd/yyyy");
                }
                else
                {
                    txtDOB3.Text = "";
                }

                txtFirstName4.Text = data.Dependent4.FirstName;
                txtLastName4.Text = data.Dependent4.LastName;
                txtSSN4.Text = data.Dependent4.SocialSecurityNo;

                if (TWIValidate.isValidDate(data.Dependent4.DateOfBirth))
                {
                    txtDOB4.Text = data.Dependent4.DateOfBirth.ToString("MM/dd/yyyy");
                }
                else
                {
                    txtDOB4.Text = "";
                }
            }
        }

        /// <summary>
        /// Runs each time the screen is shown and reloads all four dependents from the detail
        /// screens, so edits saved there appear without reassigning Data. The loading steps repeat
        /// the Data setter's, so a change to one should be made in both.
        /// </summary>
        public override void onActivate()
        {
            data.Dependent1 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN1");
            data.Dependent2 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN2");
            data.Dependent3 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN3");
            data.Dependent4 = (DependentDetail)this.MainForm.getDependent("DEPENDENT_DETAIL_SCREEN4");

            // Same blank-filling as the setter, needed because getDependent may return null for a
            // detail screen that holds nothing.
            if (data.Dependent1 == null)
                data.Dependent1 = new DependentDetail('A');

            if (data.Dependent2 == null)
                data.Dependent2 = new DependentDetail('B');

            if (data.Dependent3 == null)
                data.Dependent3 = new DependentDetail('C');

            if (data.Dependent4 == null)
                data.Dependent4 = new DependentDetail('D');

            txtFirstName1.Text = data.Dependent1.FirstName;
            txtLastName1.Text = data.Dependent1.LastName;
            txtSSN1.Text = data.Dependent1.SocialSecurityNo;

            if (TWIValidate.isValidDate(data.Dependent1.DateOfBirth))
            {
                txtDOB1.Text = data.Dependent1.DateOfBirth.ToString("MM/dd/yyyy");
            }
            else
            {
                txtDOB1.Text = "";
            }

            txtFirstName2.Text = data.Dependent2.FirstName;
            txtLastName2.Text = data.Dependent2.LastName;
            txtSSN2.Text = data.Dependent2.SocialSecurityNo;

            if (TWIValidate.isValidDate(data.Dependent2.DateOfBirth))
            {
                txtDOB2.Text = data.Dependent2.DateOfBirth.ToString("MM/dd/yyyy");
            }
            else
            {
                txtDOB2.Text = "";
            }

            txtFirstName3.Text = data.Dependent3.FirstName;
            txtLastName3.Text = data.Dependent3.LastName;
            txtSSN3.Text = data.Dependent3.SocialSecurityNo;

            if (TWIValidate.isValidDate(data.Dependent3.DateOfBirth))
            {
                txtDOB3.Text = data.Dependent3.DateOfBirth.ToString("MM/dd/yyyy");
            }
            else
            {
                txtDOB3.Text = "";
            }

            txtFirstName4.Text = data.Dependent4.FirstName;
            txtLastName4.Text = data.Dependent4.LastName;
            txtSSN4.Text = data.Dependent4.SocialSecurityNo;

            if (TWIValidate.isValidDate(data.Dependent4.DateOfBirth))
            {
                txtDOB4.Text = data.Dependent4.DateOfBirth.ToString("MM/dd/yyyy");
            }
            else
            {
                txtDOB4.Text = "";
            }
        }

        /// <summary>
        /// Keeps at most one dependent detail entry in the left menu. All four are removed first,
        /// even ones that are absent, and then only the chosen key is inserted, positioned by
        /// "DEPENDENTS_SCREEN" under the dependent list label. Clicking Edit on row 3 and then row
        /// 1 therefore leaves only detail screen 1 listed.
        /// </summary>
        private void setDependentScreen(string key)
        {           
            // Remove Detail Screen link in left menu if it already exists to maintain the order
            for (int i = 1; i <= 4; i++)
                this.MainForm.LeftMenu.removeMenu("DEPENDENT_DETAIL_SCREEN" + i);
            this.MainForm.LeftMenu.insertMenuAfter(key,MainForm_msg.DEPENDENT_LIST_MENU ,"DEPENDENTS_SCREEN");

            // The panel is activated before the menu is rebuilt. setMenuLinks then receives the
            // sequence of the dependents screen, the chosen detail screen, and the income types
            // screen.
            this.MainForm.setActivePanel(key);
            this.MainForm.LeftMenu.setupMenu();
            this.MainForm.setMenuLinks(new String[] { "DEPENDENTS_SCREEN", key, "TYPES_OF_INCOME_SCREEN"});
        }

        /// <summary>
        /// The four Edit handlers differ only in the screen key they pass, and each row number
        /// matches the suffix of its detail screen.
        /// </summary>
        private void btnEdit1_Click(object sender, EventArgs e)
        {
            string keyValue = "DEPENDENT_DETAIL_SCREEN1"; 
            setDependentScreen(keyValue);
        }

        private void btnEdit2_Click(object sender, EventArgs e)
        {
            string keyValue = "DEPENDENT_DETAIL_SCREEN2";
            setDependentScreen(keyValue);
        }

        private void btnEdit3_Click(object sender, EventArgs e)
        {
            string keyValue = "DEPENDENT_DETAIL_SCREEN3";
            setDependentScreen(keyValue);
        }

        private void btnEdit4_Click(object sender, EventArgs e)
        {
            string keyValue = "DEPENDENT_DETAIL_SCREEN4";
            setDependentScreen(keyValue);
        }

        /// <summary>
        /// Process.Start hands the resource string to the shell, which opens it with its default
        /// handler.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            //Dependent child/qualifying relative question help
            Process.Start(Resources.IrsDependentAssistant);
        }

        /// <summary>
        /// Shared Enter handler for all sixteen row boxes. Since they are read-only and skipped by
        /// Tab, it mostly runs when a box is clicked.
        /// </summary>
        private void txtFirstName1_Enter(object sender, EventArgs e)
        {
            this.selectAllTextOnFocus(sender);
        }

        /// <summary>
        /// Disposes the designer container before the base panel's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAction = new System.Windows.Forms.Label();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.lblLastName = new System.Windows.Forms.Label();
            this.lblDOB = new System.Windows.Forms.Label();
            this.lblSSN = new System.Windows.Forms.Label();
            this.btnEdit1 = new System.Windows.Forms.Button();
            this.btnEdit2 = new System.Windows.Forms.Button();
            this.btnEdit3 = new System.Windows.Forms.Button();
            this.btnEdit4 = new System.Windows.Forms.Button();
            this.txtFirstName1 = new System.Windows.Forms.TextBox();
            this.txtLastName1 = new System.Windows.Forms.TextBox();
            this.txtDOB1 = new System.Windows.Forms.MaskedTextBox();
            this.txtSSN1 = new System.Windows.Forms.MaskedTextBox();
            this.txtFirstName2 = new System.Windows.Forms.TextBox();
            this.txtLastName2 = new System.Windows.Forms.TextBox();
            this.txtDOB2 = new System.Windows.Forms.MaskedTextBox();
            this.txtSSN2 = new System.Windows.Forms.MaskedTextBox();
            this.txtFirstName3 = new System.Windows.Forms.TextBox();
            this.txtLastName3 = new System.Windows.Forms.TextBox();
            this.txtDOB3 = new System.Windows.Forms.MaskedTextBox();
            this.txtSSN3 = new System.Windows.Forms.MaskedTextBox();
            this.txtFirstName4 = new System.Windows.Forms.TextBox();
            this.txtLastName4 = new System.Windows.Forms.TextBox();
            this.txtDOB4 = new System.Windows.Forms.MaskedTextBox();
            this.txtSSN4 = new System.Windows.Forms.MaskedTextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnHelpMe = new System.Windows.Forms.Button();
            this.dataPanel.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(96, 298);
            // 
            // dataPanel
            // 
            this.dataPanel.AutoSize = false;
            this.dataPanel.Controls.Add(this.btnHelpMe);
            this.dataPanel.Controls.Add(this.lblNote);
            this.dataPanel.Controls.Add(this.txtSSN4);
            this.dataPanel.Controls.Add(this.txtDOB4);
            this.dataPanel.Controls.Add(this.txtLastName4);
            this.dataPanel.Controls.Add(this.txtFirstName4);
            this.dataPanel.Controls.Add(this.txtSSN3);
            this.dataPanel.Controls.Add(this.txtDOB3);
            this.dataPanel.Controls.Add(this.txtLastName3);
            this.dataPanel.Controls.Add(this.txtFirstName3);
            this.dataPanel.Controls.Add(this.txtSSN2);
            this.dataPanel.Controls.Add(this.txtDOB2);
            this.dataPanel.Controls.Add(this.txtLastName2);
            this.dataPanel.Controls.Add(this.txtFirstName2);
            this.dataPanel.Controls.Add(this.txtSSN1);
            this.dataPanel.Controls.Add(this.txtDOB1);
            this.dataPanel.Controls.Add(this.txtLastName1);
            this.dataPanel.Controls.Add(this.txtFirstName1);
            this.dataPanel.Controls.Add(this.btnEdit4);
            this.dataPanel.Controls.Add(this.btnEdit3);
            this.dataPanel.Controls.Add(this.btnEdit2);
            this.dataPanel.Controls.Add(this.btnEdit1);
            this.dataPanel.Controls.Add(this.lblAction);
            this.dataPanel.Controls.Add(this.lblSSN);
            this.dataPanel.Controls.Add(this.lblDOB);
            this.dataPanel.Controls.Add(this.lblFirstName);
            this.dataPanel.Controls.Add(this.lblLastName);
            this.dataPanel.Size = new System.Drawing.Size(478, 273);
            this.dataPanel.Controls.SetChildIndex(this.lblLastName, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblFirstName, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblDOB, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblSSN, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblAction, 0);
            this.dataPanel.Controls.SetChildIndex(this.btnEdit1, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
            this.dataPanel.Controls.SetChildIndex(this.btnEdit2, 0);
            this.dataPanel.Controls.SetChildIndex(this.btnEdit3, 0);
            this.dataPanel.Controls.SetChildIndex(this.btnEdit4, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtFirstName1, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtLastName1, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtDOB1, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtSSN1, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtFirstName2, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtLastName2, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtDOB2, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtSSN2, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtFirstName3, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtLastName3, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtDOB3, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtSSN3, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtFirstName4, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtLastName4, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtDOB4, 0);
            this.dataPanel.Controls.SetChildIndex(this.txtSSN4, 0);
            this.dataPanel.Controls.SetChildIndex(this.lblNote, 0);
            this.dataPanel.Controls.SetChildIndex(this.btnHelpMe, 0);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(15, 298);
            // 
            // panelContents
            // 
            this.panelContents.AutoSize = false;
            this.panelContents.Size = new System.Drawing.Size(484, 279);
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new System.Drawing.Point(26, 80);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(47, 17);
            this.lblAction.TabIndex = 1;
            this.lblAction.Text = "Action";
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(85, 80);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(74, 17);
            this.lblFirstName.TabIndex = 2;
            this.lblFirstName.Text = "First name";
            // 
            // lblLastName
            // 
            this.lblLastName.AutoSize = true;
            this.lblLastName.Location = new System.Drawing.Point(170, 80);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(74, 17);
            this.lblLastName.TabIndex = 3;
            this.lblLastName.Text = "Last name";
            // 
            // lblDOB
            // 
            this.lblDOB.Location = new System.Drawing.Point(288, 43);
            this.lblDOB.Name = "lblDOB";
            this.lblDOB.Size = new System.Drawing.Size(51, 55);
            this.lblDOB.TabIndex = 4;
            this.lblDOB.Text = "Date of birth";
            // 
            // lblSSN
            // 
            this.lblSSN.Location = new System.Drawing.Point(368, 43);
            this.lblSSN.Name = "lblSSN";
            this.lblSSN.Size = new System.Drawing.Size(75, 54);
            this.lblSSN.TabIndex = 5;
            this.lblSSN.Text = "Social security number";
            // 
            // btnEdit1
            // 
            this.btnEdit1.BackColor = System.Drawing.Color.Silver;
            this.btnEdit1.Location = new System.Drawing.Point(29, 100);
            this.btnEdit1.Name = "btnEdit1";
            this.btnEdit1.Size = new System.Drawing.Size(53, 23);
            this.btnEdit1.TabIndex = 0;
            this.btnEdit1.Text = "Edit";
            this.btnEdit1.UseVisualStyleBackColor = false;
            this.btnEdit1.Click += new System.EventHandler(this.btnEdit1_Click);
            // 
            // btnEdit2
            // 
            this.btnEdit2.BackColor = System.Drawing.Color.Silver;
            this.btnEdit2.Location = new System.Drawing.Point(29, 126);
            this.btnEdit2.Name = "btnEdit2";
            this.btnEdit2.Size = new System.Drawing.Size(53, 23);
            this.btnEdit2.TabIndex = 1;
            this.btnEdit2.Text = "Edit";
            this.btnEdit2.UseVisualStyleBackColor = false;
            this.btnEdit2.Click += new System.EventHandler(this.btnEdit2_Click);
            // 
            // btnEdit3
            // 
            this.btnEdit3.BackColor = System.Drawing.Color.Silver;
            this.btnEdit3.Location = new System.Drawing.Point(29, 152);
            this.btnEdit3.Name = "btnEdit3";
            this.btnEdit3.Size = new System.Drawing.Size(53, 23);
            this.btnEdit3.TabIndex = 2;
            this.btnEdit3.Text = "Edit";
            this.btnEdit3.UseVisualStyleBackColor = false;
            this.btnEdit3.Click += new System.EventHandler(this.btnEdit3_Click);
            // 
            // btnEdit4
            // 
            this.btnEdit4.BackColor = System.Drawing.Color.Silver;
            this.btnEdit4.Location = new System.Drawing.Point(29, 178);
            this.btnEdit4.Name = "btnEdit4";
            this.btnEdit4.Size = new System.Drawing.Size(53, 23);
            this.btnEdit4.TabIndex = 3;
            this.btnEdit4.Text = "Edit";
            this.btnEdit4.UseVisualStyleBackColor = false;
            this.btnEdit4.Click += new System.EventHandler(this.btnEdit4_Click);
            // 
            // txtFirstName1
            // 
            this.txtFirstName1.AccessibleDescription = "Dependent 1 First name";
            this.txtFirstName1.BackColor = System.Drawing.SystemColors.Window;
            this.txtFirstName1.Location = new System.Drawing.Point(88, 100);
            this.txtFirstName1.Name = "txtFirstName1";
            this.txtFirstName1.ReadOnly = true;
            this.txtFirstName1.Size = new System.Drawing.Size(79, 23);
            this.txtFirstName1.TabIndex = 5;
            this.txtFirstName1.TabStop = false;
            this.txtFirstName1.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtLastName1
            // 
            this.txtLastName1.AccessibleDescription = "Dependent 1 Last name";
            this.txtLastName1.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastName1.Location = new System.Drawing.Point(173, 101);
            this.txtLastName1.Name = "txtLastName1";
            this.txtLastName1.ReadOnly = true;
            this.txtLastName1.Size = new System.Drawing.Size(112, 23);
            this.txtLastName1.TabIndex = 6;
            this.txtLastName1.TabStop = false;
            this.txtLastName1.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtDOB1
            // 
            this.txtDOB1.AccessibleDescription = "Dependent 1 Date of Birth";
            this.txtDOB1.BackColor = System.Drawing.SystemColors.Window;
            this.txtDOB1.Location = new System.Drawing.Point(291, 101);
            this.txtDOB1.Mask = "00/00/0000";
            this.txtDOB1.Name = "txtDOB1";
            this.txtDOB1.ReadOnly = true;
            this.txtDOB1.Size = new System.Drawing.Size(71, 23);
            this.txtDOB1.TabIndex = 7;
            this.txtDOB1.TabStop = false;
            this.txtDOB1.ValidatingType = typeof(System.DateTime);
            this.txtDOB1.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtSSN1
            // 
            this.txtSSN1.AccessibleDescription = "Dependent 1 SSN";
            this.txtSSN1.BackColor = System.Drawing.SystemColors.Window;
            this.txtSSN1.Location = new System.Drawing.Point(368, 101);
            this.txtSSN1.Mask = "000-00-0000";
            this.txtSSN1.Name = "txtSSN1";
            this.txtSSN1.ReadOnly = true;
            this.txtSSN1.Size = new System.Drawing.Size(90, 23);
            this.txtSSN1.TabIndex = 8;
            this.txtSSN1.TabStop = false;
            this.txtSSN1.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtFirstName2
            // 
            this.txtFirstName2.AccessibleDescription = "Dependent 2 First name";
            this.txtFirstName2.BackColor = System.Drawing.SystemColors.Window;
            this.txtFirstName2.Location = new System.Drawing.Point(88, 126);
            this.txtFirstName2.Name = "txtFirstName2";
            this.txtFirstName2.ReadOnly = true;
            this.txtFirstName2.Size = new System.Drawing.Size(79, 23);
            this.txtFirstName2.TabIndex = 9;
            this.txtFirstName2.TabStop = false;
            this.txtFirstName2.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtLastName2
            // 
            this.txtLastName2.AccessibleDescription = "Dependent 2 Last name";
            this.txtLastName2.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastName2.Location = new System.Drawing.Point(173, 127);
            this.txtLastName2.Name = "txtLastName2";
            this.txtLastName2.ReadOnly = true;
            this.txtLastName2.Size = new System.Drawing.Size(112, 23);
            this.txtLastName2.TabIndex = 10;
            this.txtLastName2.TabStop = false;
            this.txtLastName2.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtDOB2
            // 
            this.txtDOB2.AccessibleDescription = "Dependent 2 Date of Birth";
            this.txtDOB2.BackColor = System.Drawing.SystemColors.Window;
            this.txtDOB2.Location = new System.Drawing.Point(291, 127);
            this.txtDOB2.Mask = "00/00/0000";
            this.txtDOB2.Name = "txtDOB2";
            this.txtDOB2.ReadOnly = true;
            this.txtDOB2.Size = new System.Drawing.Size(71, 23);
            this.txtDOB2.TabIndex = 11;
            this.txtDOB2.TabStop = false;           
            this.txtDOB2.ValidatingType = typeof(System.DateTime);
            this.txtDOB2.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtSSN2
            // 
            this.txtSSN2.AccessibleDescription = "Dependent 2 SSN";
            this.txtSSN2.BackColor = System.Drawing.SystemColors.Window;
            this.txtSSN2.Location = new System.Drawing.Point(368, 127);
            this.txtSSN2.Mask = "000-00-0000";
            this.txtSSN2.Name = "txtSSN2";
            this.txtSSN2.ReadOnly = true;
            this.txtSSN2.Size = new System.Drawing.Size(90, 23);
            this.txtSSN2.TabIndex = 12;
            this.txtSSN2.TabStop = false;            
            this.txtSSN2.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtFirstName3
            // 
            this.txtFirstName3.AccessibleDescription = "Dependent 3 First name";            
            this.txtFirstName3.BackColor = System.Drawing.SystemColors.Window;
            this.txtFirstName3.Location = new System.Drawing.Point(88, 152);
            this.txtFirstName3.Name = "txtFirstName3";
            this.txtFirstName3.ReadOnly = true;
            this.txtFirstName3.Size = new System.Drawing.Size(79, 23);
            this.txtFirstName3.TabIndex = 13;
            this.txtFirstName3.TabStop = false;
            this.txtFirstName3.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtLastName3
            // 
            this.txtLastName3.AccessibleDescription = "Dependent 3 Last name";
            this.txtLastName3.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastName3.Location = new System.Drawing.Point(173, 153);
            this.txtLastName3.Name = "txtLastName3";
            this.txtLastName3.ReadOnly = true;
            this.txtLastName3.Size = new System.Drawing.Size(112, 23);
            this.txtLastName3.TabIndex = 14;
            this.txtLastName3.TabStop = false;
            this.txtLastName3.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtDOB3
            // 
            this.txtDOB3.AccessibleDescription = "Dependent 3 Date of Birth";
            this.txtDOB3.BackColor = System.Drawing.SystemColors.Window;
            this.txtDOB3.Location = new System.Drawing.Point(291, 153);
            this.txtDOB3.Mask = "00/00/0000";
            this.txtDOB3.Name = "txtDOB3";
            this.txtDOB3.ReadOnly = true;
            this.txtDOB3.Size = new System.Drawing.Size(71, 23);
            this.txtDOB3.TabIndex = 15;
            this.txtDOB3.TabStop = false;
            this.txtDOB3.ValidatingType = typeof(System.DateTime);
            this.txtDOB3.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtSSN3
            // 
            this.txtSSN3.AccessibleDescription = "Dependent 3 SSN";
            this.txtSSN3.BackColor = System.Drawing.SystemColors.Window;
            this.txtSSN3.Location = new System.Drawing.Point(368, 153);
            this.txtSSN3.Mask = "000-00-0000";
            this.txtSSN3.Name = "txtSSN3";
            this.txtSSN3.ReadOnly = true;
            this.txtSSN3.Size = new System.Drawing.Size(90, 23);
            this.txtSSN3.TabIndex = 16;
            this.txtSSN3.TabStop = false;
            this.txtSSN3.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtFirstName4
            // 
            this.txtFirstName4.AccessibleDescription = "Dependent 4 First name";
            this.txtFirstName4.BackColor = System.Drawing.SystemColors.Window;
            this.txtFirstName4.Location = new System.Drawing.Point(88, 178);
            this.txtFirstName4.Name = "txtFirstName4";
            this.txtFirstName4.ReadOnly = true;
            this.txtFirstName4.Size = new System.Drawing.Size(79, 23);
            this.txtFirstName4.TabIndex = 17;
            this.txtFirstName4.TabStop = false;
            this.txtFirstName4.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtLastName4
            // 
            this.txtLastName4.AccessibleDescription = "Dependent 4 Last name";
            this.txtLastName4.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastName4.Location = new System.Drawing.Point(173, 179);
            this.txtLastName4.Name = "txtLastName4";
            this.txtLastName4.ReadOnly = true;
            this.txtLastName4.Size = new System.Drawing.Size(112, 23);
            this.txtLastName4.TabIndex = 18;
            this.txtLastName4.TabStop = false;            
            this.txtLastName4.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtDOB4
            // 
            this.txtDOB4.AccessibleDescription = "Dependent 4 Date of Birth";
            this.txtDOB4.BackColor = System.Drawing.SystemColors.Window;
            this.txtDOB4.Location = new System.Drawing.Point(291, 179);
            this.txtDOB4.Mask = "00/00/0000";
            this.txtDOB4.Name = "txtDOB4";
            this.txtDOB4.ReadOnly = true;
            this.txtDOB4.Size = new System.Drawing.Size(71, 23);
            this.txtDOB4.TabIndex = 19;
            this.txtDOB4.TabStop = false;           
            this.txtDOB4.ValidatingType = typeof(System.DateTime);
            this.txtDOB4.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // txtSSN4
            // 
            this.txtSSN4.AccessibleDescription = "Dependent 4 SSN";
            this.txtSSN4.BackColor = System.Drawing.SystemColors.Window;
            this.txtSSN4.Location = new System.Drawing.Point(368, 179);
            this.txtSSN4.Mask = "000-00-0000";
            this.txtSSN4.Name = "txtSSN4";
            this.txtSSN4.ReadOnly = true;
            this.txtSSN4.Size = new System.Drawing.Size(90, 23);
            this.txtSSN4.TabIndex = 20;
            this.txtSSN4.TabStop = false;          
            this.txtSSN4.Enter += new EventHandler(this.txtFirstName1_Enter);
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(26, 205);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(390, 17);
            this.lblNote.TabIndex = 26;
            this.lblNote.Text = "* Click on \"EDIT\" button to add/modify dependent information";
            // 
            // btnHelpMe
            // 
            this.btnHelpMe.AccessibleDescription = "Dependent help button";
            this.btnHelpMe.Location = new System.Drawing.Point(27, 237);
            this.btnHelpMe.Name = "btnHelpMe";
            this.btnHelpMe.Size = new System.Drawing.Size(75, 25);
            this.btnHelpMe.TabIndex = 4;
            this.btnHelpMe.TabStop = false;
            this.btnHelpMe.Text = "Help Me";
            this.btnHelpMe.UseVisualStyleBackColor = true;
            this.btnHelpMe.Click += new System.EventHandler(this.btnHelp_Click);
            
            // 
            // DependentListScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DependentListScreen";
            this.Size = new System.Drawing.Size(513, 329);
            this.dataPanel.ResumeLayout(false);
            this.dataPanel.PerformLayout();
            this.panelContents.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Auto-generated code

        /// <summary>
        /// Designer-created row controls. Rows 1 to 4 map to Dependent1 to Dependent4 and to
        /// DEPENDENT_DETAIL_SCREEN1 to DEPENDENT_DETAIL_SCREEN4.
        /// </summary>
        private Button btnEdit2;
        private Button btnEdit1;
        private Label lblAction;
        private Label lblSSN;
        private Label lblDOB;
        private Label lblFirstName;
        private Label lblLastName;
        private Button btnEdit4;
        private Button btnEdit3;
        private TextBox txtLastName1;
        private TextBox txtFirstName1;
        private MaskedTextBox txtSSN2;
        private MaskedTextBox txtDOB2;
        private TextBox txtLastName2;
        private TextBox txtFirstName2;
        private MaskedTextBox txtSSN1;
        private MaskedTextBox txtDOB1;
        private MaskedTextBox txtSSN4;
        private MaskedTextBox txtDOB4;
        private TextBox txtLastName4;
        private TextBox txtFirstName4;
        private MaskedTextBox txtSSN3;
        private MaskedTextBox txtDOB3;
        private TextBox txtLastName3;
        private TextBox txtFirstName3;
        private Label lblNote;
        private Button btnHelpMe;

        #endregion
    }  // End class
}  // End namespace
