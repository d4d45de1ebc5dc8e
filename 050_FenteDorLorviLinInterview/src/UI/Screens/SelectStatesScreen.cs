/*
 * Screen of an interview wizard where the user picks states from nine drop-down lists: two
 * full-year, two part-year and five non-resident. Choices move two ways: the Data property copies
 * them to and from a SelectStates bean in upper case, and the Load and Leave handlers copy them
 * from and to InterviewVariables. Changing a full-year list, or moving next or previous, rebuilds
 * the left menu so that each chosen full-year state has its own link before FINISH_SCREEN. Two
 * flags hold back menu rebuilding and the informational message while Load fills the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.Validation;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
	public class SelectStatesScreen : TitleInterviewPanel
	{
		private System.ComponentModel.IContainer components;
		#region Controls
		private System.Windows.Forms.Label lblNonResident;
		private System.Windows.Forms.Label lblPartYear;
		private System.Windows.Forms.Label lblFullYear;
		private System.Windows.Forms.ComboBox cmbFullYear1;
		private System.Windows.Forms.ComboBox cmbNonRes5;
		private System.Windows.Forms.ComboBox cmbNonRes4;
		private System.Windows.Forms.ComboBox cmbNonRes3;
		private System.Windows.Forms.ComboBox cmbNonRes2;
		private System.Windows.Forms.ComboBox cmbNonRes1;
		private System.Windows.Forms.ComboBox cmbFullYear2;
		private System.Windows.Forms.ComboBox cmbPartYear2;
		private System.Windows.Forms.ComboBox cmbPartYear1;
		#endregion Controls
		/// <summary>
		/// Scratch list of menu keys that verifyLinks builds and hands to setMenuLinks. RemoveLink
		/// and AddLink also edit it, but verifyLinks clears it before building the final list and
		/// again at the end.
		/// </summary>
		private ArrayList keys = new ArrayList();
		public const string SCREEN_KEY = "SELECT_STATES_SCREEN"; 
		private SelectStates data;
		/// <summary>
		/// Set once the part-year/non-resident message has been shown, so it appears at most once
		/// after each Load; Load also holds it true while restoring values.
		/// </summary>
		private bool partialStateMessageShown = false;
		/// <summary>
		/// True only while Load runs, so that restoring the full-year lists does not call
		/// verifyLinks.
		/// </summary>
		private bool doNotLoadStateForm = false;

		public SelectStatesScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Only the nine text-box names listed get the state validation feature and the "State not
		/// valid" message; any other control gets just the base setup. A matching name on a control
		/// that is not a TextBox would fail the cast.
		/// </summary>
		public override void SetValidationInfo(Control c)
		{
			base.SetValidationInfo(c);
            switch (c.Name)
            {
                case "txtFullYear1":
                case "txtFullYear2":
                case "txtPartYear1":
                case "txtPartYear2":
                case "txtNonresident1":
                case "txtNonresident2":
                case "txtNonresident3":
                case "txtNonresident4":
                case "txtNonresident5":
                    string sState = ((TextBox)c).Text.ToUpper();
                    setValidation(FenteDor.LorviLin.Interview.Logic.Validation.Feature.ftState);
                    validationContext.errorMessage = ("State not valid");
                    break;
            }
		}

		/// <summary>
		/// The getter builds a new SelectStates from MainForm.DataDir on every read and keeps it in
		/// data. The setter needs a SelectStates, and calls ToUpper on each property, so a null
		/// property throws.
		/// </summary>
		public	override	XMLBean Data
		{
			get
			{
				data = new SelectStates(MainForm.DataDir);
				
                data.FullYear1 = this.cmbFullYear1.Text.ToUpper();
                data.FullYear2 = this.cmbFullYear2.Text.ToUpper();
                data.PartYear1 = this.cmbPartYear1.Text.ToUpper();
                data.PartYear2 = this.cmbPartYear2.Text.ToUpper();
                data.NonResident1 = this.cmbNonRes1.Text.ToUpper();
                data.NonResident2 = this.cmbNonRes2.Text.ToUpper();
                data.NonResident3 = this.cmbNonRes3.Text.ToUpper();
                data.NonResident4 = this.cmbNonRes4.Text.ToUpper();
                data.NonResident5 = this.cmbNonRes5.Text.ToUpper();
				return data;
			}
			set
			{
				data = (SelectStates)value;
				
                cmbFullYear1.Text = data.FullYear1.ToUpper();
                cmbFullYear2.Text = data.FullYear2.ToUpper();
                cmbPartYear1.Text = data.PartYear1.ToUpper();
                cmbPartYear2.Text = data.PartYear2.ToUpper();
                cmbNonRes1.Text = data.NonResident1.ToUpper();
                cmbNonRes2.Text = data.NonResident2.ToUpper();
                cmbNonRes3.Text = data.NonResident3.ToUpper();
                cmbNonRes4.Text = data.NonResident4.ToUpper();
                cmbNonRes5.Text = data.NonResident5.ToUpper();

			}
		}

		/// <summary>
		/// For each full-year list, drops the menu link of the state stored last time, adds one for
		/// the current choice, then stores it. Example: FullYear1 was "CA" and the user picks "NY",
		/// so the CA link goes, NY goes in before FINISH_SCREEN, and FullYear1 becomes "NY".
		/// </summary>
		private	void	verifyLinks()
		{
            keys.Add(SelectStatesScreen.SCREEN_KEY);
            
            RemoveLink(InterviewVariables.FullYear1);
            AddLink(cmbFullYear1.Text);
            InterviewVariables.FullYear1 = cmbFullYear1.Text;

            RemoveLink(InterviewVariables.FullYear2);
            AddLink(cmbFullYear2.Text);
            InterviewVariables.FullYear2 = cmbFullYear2.Text;

			// Rebuilt from scratch: screen key, FullYear1 if set, FullYear2 if set and different,
			// then FINISH_SCREEN. With both lists on "NY" this gives SELECT_STATES_SCREEN, NY,
			// FINISH_SCREEN.
			keys.Clear();
            keys.Add(SelectStatesScreen.SCREEN_KEY);

            if (!string.IsNullOrEmpty(cmbFullYear1.Text))
			{
                keys.Add(cmbFullYear1.Text);
			}

            if (!string.IsNullOrEmpty(cmbFullYear2.Text) && !keys.Contains(cmbFullYear2.Text))
			{
                keys.Add(cmbFullYear2.Text);
			}


            keys.Add("FINISH_SCREEN");
			this.MainForm.LeftMenu.setupMenu();
			String[] menuLinks = new String[keys.Count];
            keys.CopyTo(menuLinks);
			this.MainForm.setMenuLinks(menuLinks);
 			// Emptied so the next call starts with no leftover keys.
 			keys.Clear();}

		/// <summary>
		/// Both next and previous rebuild the links and always return true, so this screen never
		/// blocks navigation.
		/// </summary>
		public override bool next()
		{
			verifyLinks();
			return true;
		}

		public override bool previous()
		{
			verifyLinks();
			return true;
		}

        /// <summary>
        /// Does nothing for an empty key or one the menu lacks.
        /// </summary>
        private void RemoveLink(string aKey)
        {
                if (!string.IsNullOrEmpty(aKey) && this.MainForm.LeftMenu.containsKey(aKey))
                {
                        this.MainForm.LeftMenu.removeMenu(aKey);
                        keys.Remove(aKey);
                }
        }

        /// <summary>
        /// The state serves as both key and label. A state already in the menu is skipped, so
        /// choosing it in both full-year lists yields one link.
        /// </summary>
        private void AddLink(string aLink)
        {
                if (!string.IsNullOrEmpty(aLink) && !this.MainForm.LeftMenu.containsKey(aLink))
                {
                        this.MainForm.LeftMenu.insertMenuBefore(aLink,aLink,"FINISH_SCREEN");
                        keys.Add(aLink);
                }
        }

		/// <summary>
		/// Part-year and non-resident choices are saved to InterviewVariables only here; full-year
		/// choices are also saved by verifyLinks.
		/// </summary>
		private void SelectStatesScreen_Leave(object sender, System.EventArgs e)
		{
			InterviewVariables.FullYear1 = cmbFullYear1.Text;
			InterviewVariables.FullYear2 = cmbFullYear2.Text;
			InterviewVariables.PartYear1 = cmbPartYear1.Text;
			InterviewVariables.PartYear2 = cmbPartYear2.Text;
			InterviewVariables.NonRes1 = cmbNonRes1.Text;
			InterviewVariables.NonRes2 = cmbNonRes2.Text;
			InterviewVariables.NonRes3 = cmbNonRes3.Text;
			InterviewVariables.NonRes4 = cmbNonRes4.Text;
			InterviewVariables.NonRes5 = cmbNonRes5.Text; 
		}

		/// <summary>
		/// Both flags are raised first, so that filling the items and setting Text below neither
		/// rebuilds the menu nor shows the message.
		/// </summary>
		private void SelectStatesScreen_Load(object sender, System.EventArgs e)
		{
			partialStateMessageShown = true;
			doNotLoadStateForm = true;

			if (!string.IsNullOrEmpty(InterviewVariables.interviewStates))
			{
				// Split on commas with no trimming: "CA,NY" gives each list CA then NY, while "CA,
				// NY" would give " NY". A null or empty string leaves the lists with no items.
				string[]	interviewStates = InterviewVariables.interviewStates.Split(',');
				foreach(String state in interviewStates)
				{
					cmbFullYear1.Items.Add(state);
					cmbFullYear2.Items.Add(state);
					cmbPartYear1.Items.Add(state);
					cmbPartYear2.Items.Add(state);
					cmbNonRes1.Items.Add(state);
					cmbNonRes2.Items.Add(state);
					cmbNonRes3.Items.Add(state);
					cmbNonRes4.Items.Add(state);
					cmbNonRes5.Items.Add(state);
				}
			}

            cmbFullYear1.Text = InterviewVariables.FullYear1;
			cmbFullYear2.Text = InterviewVariables.FullYear2;
			cmbPartYear1.Text = InterviewVariables.PartYear1;
			cmbPartYear2.Text = InterviewVariables.PartYear2;
			cmbNonRes1.Text = InterviewVariables.NonRes1;
			cmbNonRes2.Text = InterviewVariables.NonRes2;
			cmbNonRes3.Text = InterviewVariables.NonRes3;
			cmbNonRes4.Text = InterviewVariables.NonRes4;
			cmbNonRes5.Text = InterviewVariables.NonRes5;
			// Lowered only after every value is restored, so later user changes take effect.
			doNotLoadStateForm = false;
			partialStateMessageShown = false;
		}

		/// <summary>
		/// Rebuilds the menu right away on user changes, but not during Load.
		/// </summary>
		private void cmbFullYear1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!doNotLoadStateForm)
			{
				verifyLinks();
			}
		}

		private void cmbFullYear2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!doNotLoadStateForm)
			{
				verifyLinks();
			}
		}

		/// <summary>
		/// Shows MESSAGE_PART_STATE the first time a non-empty state is picked after Load; the six
		/// handlers that follow share the same logic.
		/// </summary>
		private void cmbPartYear1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var selected = ((ComboBox) sender).Text;
			if (!string.IsNullOrEmpty(selected) && !partialStateMessageShown)
			{
				MessageBox.Show(MainForm_msg.MESSAGE_PART_STATE, "Information", MessageBoxButtons.OK,MessageBoxIcon.Information);
				partialStateMessageShown = true;
			}
		}

		private void cmbPartYear2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var selected = ((ComboBox) sender).Text;
			if (!string.IsNullOrEmpty(selected) && !partialStateMessageShown)
			{
				MessageBox.Show(MainForm_msg.MESSAGE_PART_STATE, "Information", MessageBoxButtons.OK,MessageBoxIcon.Information);
				partialStateMessageShown = true;
			}
		}

		/// <summary>
		/// Picking a non-resident state after a part-year one shows no second message, since the
		/// flag is already set.
		/// </summary>
		private void cmbNonRes1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var selected = ((ComboBox) sender).Text;
			if (!string.IsNullOrEmpty(selected) && !partialStateMessageShown)
			{
				MessageBox.Show(MainForm_msg.MESSAGE_PART_STATE, "Information", MessageBoxButtons.OK,MessageBoxIcon.Information);
				partialStateMessageShown = true;
			}
		}

		private void cmbNonRes2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var selected = ((ComboBox) sender).Text;
			if (!string.IsNullOrEmpty(selected) && !partialStateMessageShown)
			{
				MessageBox.Show(MainForm_msg.MESSAGE_PART_STATE, "Information", MessageBoxButtons.OK,MessageBoxIcon.Information);
				partialStateMessageShown = true;
			}
		}

		private void cmbNonRes3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var selected = ((ComboBox) sender).Text;
			if (!string.IsNullOrEmpty(selected) && !partialStateMessageShown)
			{
				MessageBox.Show(MainForm_msg.MESSAGE_PART_STATE, "Information", MessageBoxButtons.OK,MessageBoxIcon.Information);
				partialStateMessageShown = true;
			}
		}

		private void cmbNonRes4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var selected = ((ComboBox) sender).Text;
			if (!string.IsNullOrEmpty(selected) && !partialStateMessageShown)
			{
				MessageBox.Show(MainForm_msg.MESSAGE_PART_STATE, "Information", MessageBoxButtons.OK,MessageBoxIcon.Information);
				partialStateMessageShown = true;
			}
		}

		private void cmbNonRes5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var selected = ((ComboBox) sender).Text;
			if (!string.IsNullOrEmpty(selected) && !partialStateMessageShown)
			{
				MessageBox.Show(MainForm_msg.MESSAGE_PART_STATE, "Information", MessageBoxButtons.OK,MessageBoxIcon.Information);
				partialStateMessageShown = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer components container when disposing, then lets the base panel
			// dispose its own controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Every list uses DropDownList style, so the user can only pick items that Load added.
		/// Each list is wired to its own handler, and Load and Leave are wired at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFullYear = new System.Windows.Forms.Label();
			this.lblPartYear = new System.Windows.Forms.Label();
			this.lblNonResident = new System.Windows.Forms.Label();
			this.cmbFullYear1 = new System.Windows.Forms.ComboBox();
			this.cmbFullYear2 = new System.Windows.Forms.ComboBox();
			this.cmbPartYear1 = new System.Windows.Forms.ComboBox();
			this.cmbPartYear2 = new System.Windows.Forms.ComboBox();
			this.cmbNonRes1 = new System.Windows.Forms.ComboBox();
			this.cmbNonRes2 = new System.Windows.Forms.ComboBox();
			this.cmbNonRes3 = new System.Windows.Forms.ComboBox();
			this.cmbNonRes4 = new System.Windows.Forms.ComboBox();
			this.cmbNonRes5 = new System.Windows.Forms.ComboBox();
			this.dataPanel.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(18, 14);
			this.lblTitle.Size = new System.Drawing.Size(99, 18);
			this.lblTitle.Text = "Select States:";
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(96, 175);
			// 
			// dataPanel
			// 
			this.dataPanel.AutoSize = false;
			this.dataPanel.Controls.Add(this.lblNonResident);
			this.dataPanel.Controls.Add(this.cmbNonRes4);
			this.dataPanel.Controls.Add(this.cmbFullYear2);
			this.dataPanel.Controls.Add(this.cmbNonRes5);
			this.dataPanel.Controls.Add(this.cmbNonRes2);
			this.dataPanel.Controls.Add(this.cmbNonRes3);
			this.dataPanel.Controls.Add(this.cmbFullYear1);
			this.dataPanel.Controls.Add(this.cmbNonRes1);
			this.dataPanel.Controls.Add(this.lblPartYear);
			this.dataPanel.Controls.Add(this.lblFullYear);
			this.dataPanel.Controls.Add(this.cmbPartYear2);
			this.dataPanel.Controls.Add(this.cmbPartYear1);
			this.dataPanel.Size = new System.Drawing.Size(453, 150);
			this.dataPanel.Controls.SetChildIndex(this.cmbPartYear1, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbPartYear2, 0);
			this.dataPanel.Controls.SetChildIndex(this.lblFullYear, 0);
			this.dataPanel.Controls.SetChildIndex(this.lblPartYear, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbNonRes1, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbFullYear1, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbNonRes3, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbNonRes2, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbNonRes5, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbFullYear2, 0);
			this.dataPanel.Controls.SetChildIndex(this.cmbNonRes4, 0);
			this.dataPanel.Controls.SetChildIndex(this.lblTitle, 0);
			this.dataPanel.Controls.SetChildIndex(this.lblNonResident, 0);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(15, 175);
			// 
			// panelContents
			// 
			this.panelContents.AutoSize = false;
			this.panelContents.Size = new System.Drawing.Size(459, 156);
			// 
			// lblFullYear
			// 
			this.lblFullYear.AutoSize = true;
			this.lblFullYear.Location = new System.Drawing.Point(18, 46);
			this.lblFullYear.Name = "lblFullYear";
			this.lblFullYear.Size = new System.Drawing.Size(129, 17);
			this.lblFullYear.TabIndex = 1;
			this.lblFullYear.Text = "Full-Year Resident:";
			// 
			// lblPartYear
			// 
			this.lblPartYear.AutoSize = true;
			this.lblPartYear.Location = new System.Drawing.Point(14, 75);
			this.lblPartYear.Name = "lblPartYear";
			this.lblPartYear.Size = new System.Drawing.Size(133, 17);
			this.lblPartYear.TabIndex = 4;
			this.lblPartYear.Text = "Part-Year Resident:";
			// 
			// lblNonResident
			// 
			this.lblNonResident.AutoSize = true;
			this.lblNonResident.Location = new System.Drawing.Point(48, 103);
			this.lblNonResident.Name = "lblNonResident";
			this.lblNonResident.Size = new System.Drawing.Size(99, 17);
			this.lblNonResident.TabIndex = 7;
			this.lblNonResident.Text = "Non-Resident:";
			// 
			// cmbFullYear1
			// 
			this.cmbFullYear1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFullYear1.FormattingEnabled = true;
			this.cmbFullYear1.Location = new System.Drawing.Point(153, 43);
			this.cmbFullYear1.Name = "cmbFullYear1";
			this.cmbFullYear1.Size = new System.Drawing.Size(49, 24);
			this.cmbFullYear1.TabIndex = 9;
			this.cmbFullYear1.SelectedIndexChanged += new System.EventHandler(this.cmbFullYear1_SelectedIndexChanged);
			// 
			// cmbFullYear2
			// 
			this.cmbFullYear2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFullYear2.FormattingEnabled = true;
			this.cmbFullYear2.Location = new System.Drawing.Point(208, 42);
			this.cmbFullYear2.Name = "cmbFullYear2";
			this.cmbFullYear2.Size = new System.Drawing.Size(49, 24);
			this.cmbFullYear2.TabIndex = 10;
			this.cmbFullYear2.SelectedIndexChanged += new System.EventHandler(this.cmbFullYear2_SelectedIndexChanged);
			// 
			// cmbPartYear1
			// 
			this.cmbPartYear1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPartYear1.FormattingEnabled = true;
			this.cmbPartYear1.Location = new System.Drawing.Point(153, 72);
			this.cmbPartYear1.Name = "cmbPartYear1";
			this.cmbPartYear1.Size = new System.Drawing.Size(49, 24);
			this.cmbPartYear1.TabIndex = 11;
			this.cmbPartYear1.SelectedIndexChanged += new System.EventHandler(this.cmbPartYear1_SelectedIndexChanged);
			// 
			// cmbPartYear2
			// 
			this.cmbPartYear2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPartYear2.FormattingEnabled = true;
			this.cmbPartYear2.Location = new System.Drawing.Point(208, 72);
			this.cmbPartYear2.Name = "cmbPartYear2";
			this.cmbPartYear2.Size = new System.Drawing.Size(49, 24);
			this.cmbPartYear2.TabIndex = 12;
			this.cmbPartYear2.SelectedIndexChanged += new System.EventHandler(this.cmbPartYear2_SelectedIndexChanged);
			// 
			// cmbNonRes1
			// 
			this.cmbNonRes1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNonRes1.FormattingEnabled = true;
			this.cmbNonRes1.Location = new System.Drawing.Point(153, 103);
			this.cmbNonRes1.Name = "cmbNonRes1";
			this.cmbNonRes1.Size = new System.Drawing.Size(49, 24);
			this.cmbNonRes1.TabIndex = 13;
			this.cmbNonRes1.SelectedIndexChanged += new System.EventHandler(this.cmbNonRes1_SelectedIndexChanged);
			// 
			// cmbNonRes2
			// 
			this.cmbNonRes2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNonRes2.FormattingEnabled = true;
			this.cmbNonRes2.Location = new System.Drawing.Point(208, 103);
			this.cmbNonRes2.Name = "cmbNonRes2";
			this.cmbNonRes2.Size = new System.Drawing.Size(49, 24);
			this.cmbNonRes2.TabIndex = 14;
			this.cmbNonRes2.SelectedIndexChanged += new System.EventHandler(this.cmbNonRes2_SelectedIndexChanged);
			// 
			// cmbNonRes3
			// 
			this.cmbNonRes3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNonRes3.FormattingEnabled = true;
			this.cmbNonRes3.Location = new System.Drawing.Point(263, 103);
			this.cmbNonRes3.Name = "cmbNonRes3";
			this.cmbNonRes3.Size = new System.Drawing.Size(49, 24);
			this.cmbNonRes3.TabIndex = 15;
			this.cmbNonRes3.SelectedIndexChanged += new System.EventHandler(this.cmbNonRes3_SelectedIndexChanged);
			// 
			// cmbNonRes4
			// 
			this.cmbNonRes4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNonRes4.FormattingEnabled = true;
			this.cmbNonRes4.Location = new System.Drawing.Point(318, 103);
			this.cmbNonRes4.Name = "cmbNonRes4";
			this.cmbNonRes4.Size = new System.Drawing.Size(49, 24);
			this.cmbNonRes4.TabIndex = 16;
			this.cmbNonRes4.SelectedIndexChanged += new System.EventHandler(this.cmbNonRes4_SelectedIndexChanged);
			// 
			// cmbNonRes5
			// 
			this.cmbNonRes5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNonRes5.FormattingEnabled = true;
			this.cmbNonRes5.Location = new System.Drawing.Point(373, 103);
			this.cmbNonRes5.Name = "cmbNonRes5";
			this.cmbNonRes5.Size = new System.Drawing.Size(49, 24);
			this.cmbNonRes5.TabIndex = 17;
			this.cmbNonRes5.SelectedIndexChanged += new System.EventHandler(this.cmbNonRes5_SelectedIndexChanged);
			// 
			// SelectStatesScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SelectStatesScreen";
			this.Size = new System.Drawing.Size(493, 217);
			this.Title = "Select States:";
			this.Load += new System.EventHandler(this.SelectStatesScreen_Load);
			this.Leave += new System.EventHandler(this.SelectStatesScreen_Leave);
			this.dataPanel.ResumeLayout(false);
			this.dataPanel.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
