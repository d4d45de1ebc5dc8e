/*
 * A dialog that collects a title and a set of packages for each report filename and appends them
 * as elements to an XML control file. Load fills the list view from the static ReportFileNames and
 * creates one blank entry per file. Each time another file is activated, the title box and the
 * checked packages are saved into that file's entry, and the selected file's saved values are
 * loaded back. Save checks every entry, rejects titles that already exist in the file, and then
 * rewrites the whole file. Item 0 of the package list checks or unchecks all the other items.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using FenteDor.LorviLin.Reports;

namespace FenteDor.LorviLin.Reports
{
    public partial class AddReport : Form
    {
        /// <summary>
        /// One report's pending settings: the typed title and the text of each checked package
        /// item.
        /// </summary>
        struct TXMLEntry
        {
            public TXMLEntry(string _title, System.Collections.Generic.List<string> _pkgs)
            {
                this.title = _title;
                this.packages = _pkgs;
            }
            public string title;
            public System.Collections.Generic.List<string> packages;
        }
        /// <summary>
        /// These fields are static, so they outlive the form. _entries is indexed by list-view
        /// position, parallel to lvFilenames.Items, and FormClosing clears it so the next opening
        /// starts empty.
        /// </summary>
        private static int _currentIndex;
        private static ArrayList _entries = new ArrayList();
        private static List<ListViewItem> _reportFileNames = new List<ListViewItem>();
        /// <summary>
        /// All controls and event wiring come from InitializeComponent in the designer half of the
        /// class.
        /// </summary>
        public AddReport()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Static, so callers set it before showing the dialog; FormClosing does not reset it.
        /// </summary>
        public static List<ListViewItem> ReportFileNames                                         // The report filenames to be added.
        {
            set { _reportFileNames = value; }
            get { return _reportFileNames; }
        }
        private void AddReport_Load(object sender, EventArgs e)
        {
            lvFilenames.Items.Clear();
            List<string> packages = new List<string>();
            foreach (ListViewItem s in _reportFileNames)         // Add the report filenames to the list view.
            {
                lvFilenames.Items.Add(s);
                // Every entry starts with an empty title and shares one empty list; that sharing
                // is harmless because later code replaces whole entries rather than changing their
                // lists.
                _entries.Add(new TXMLEntry("", packages));
            }
            // Load expects at least one filename, since it selects item 0 and makes it the current
            // entry.
            lvFilenames.Items[0].Selected = true;
            _currentIndex = 0;
            grpBxCurrentRpt.Text = lvFilenames.Items[0].Text + " properties";
        }
        private void AddReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing detaches the shared ListViewItem objects, because a ListView will not add
            // an item that still belongs to another list view.
            lvFilenames.Items.Clear();                                                      // Delete the report filenames from the list view.
            _entries.Clear();
        }
        /// <summary>
        /// Also called directly from btnSave_Click with a null event argument to jump to a report
        /// whose title is a duplicate.
        /// </summary>
        private void lvFilenames_ItemActivate(object sender, EventArgs e)
        {
            // Writes the boxes back into the entry being left before _currentIndex moves, so
            // switching files never loses edits.
            TXMLEntry entry = new TXMLEntry();
            entry.title = txtbxRptTitle.Text;
            System.Collections.Generic.List<string> packages = new System.Collections.Generic.List<string>();
            foreach (object item in chkbxsPackages.CheckedItems)
            {
                packages.Add(item.ToString());
            }
            entry.packages = packages;
            _entries[_currentIndex] = entry;                                              // Save entry for later use.

            _currentIndex = lvFilenames.SelectedItems[0].Index;                             // Restore the title.
            txtbxRptTitle.Text = ((TXMLEntry)_entries[_currentIndex]).title;                             // Restore the package selection.
            // Unchecks one item at a time until none remain; if item 0 is still checked,
            // unchecking it clears the rest through ItemCheck.
            while (chkbxsPackages.CheckedIndices.Count > 0)
            {
                chkbxsPackages.SetItemChecked(chkbxsPackages.CheckedIndices[0], false);
            }

            // If item 0 is in the list, checking it checks every other item through ItemCheck.
            // Item 0 is handled first, so the other items then take their own saved state.
            for (int i = 0; i < chkbxsPackages.Items.Count; i++)
            {
                bool saved = ((TXMLEntry)_entries[_currentIndex]).packages.Contains(chkbxsPackages.Items[i].ToString());
                if (saved || i > 0)
                    chkbxsPackages.SetItemChecked(i, saved);
            }
            grpBxCurrentRpt.Text = lvFilenames.SelectedItems[0].Text + " properties";   // Update the groupbox display.
        }

        private void btnSave_Click(object sender, EventArgs e)                              // Save the selected report names to the configuration file.
        {
            // Counts only the reports actually written, for the closing message.
            int cnt = 0;
            TXMLEntry entry = new TXMLEntry();
            entry.title = txtbxRptTitle.Text;
            System.Collections.Generic.List<string> packages = new System.Collections.Generic.List<string>();
            foreach (object item in chkbxsPackages.CheckedItems)
            {
                packages.Add(item.ToString());
            }
            entry.packages = packages;
            _entries[_currentIndex] = entry;
            for (int i = 0; i < lvFilenames.Items.Count; i++)                                           // Check for reports with only a title or only packages.
            {
                // A report must have both a title and at least one package, or neither. For
                // example, the title "Q1" with nothing checked stops the save. A report with
                // neither is left out without an error.
                if ((((TXMLEntry)_entries[i]).title.Equals("") && ((TXMLEntry)_entries[i]).packages.Count > 0) || (!((TXMLEntry)_entries[i]).title.Equals("") && ((TXMLEntry)_entries[i]).packages.Count == 0))
                {
                    MessageBox.Show(Properties.Resources.enterPkgAndTitleMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // btnSave carries DialogResult.OK, so resetting it to None keeps the dialog
                    // open for correction.
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            if (_entries.Count > 0)
            {
                // The control file path is the application base directory, then the control
                // folder, then the file name, all taken from settings.
                string cflocation = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.LorviLinControlFolder), Properties.Settings.Default.LorviLinReportControlFile);
                XmlTextReader reader = new XmlTextReader(cflocation);
                // With no resolver, no external DTDs or entities are fetched while the file is
                // read.
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                reader.Close();
                // New report elements go under the node this settings expression selects, so that
                // node must exist.
                XmlNode where = doc.SelectSingleNode(Properties.Settings.Default.LorviLinReportsParentExpression);
                for (int i = 0; i < _entries.Count; i++)
                {
                    if (!((TXMLEntry)_entries[i]).title.Equals(""))                        // Check for reports that have a title.
                    {
                        ++cnt;
                        XmlNode PKGType = doc.CreateNode(XmlNodeType.Element, Properties.Settings.Default.RptXMLReportTag, null);
                        // The comparison ignores case, so "Sales" matches "SALES". Earlier reports
                        // in this loop are already appended under the parent, so the check also
                        // catches two new reports with the same title. Returning here skips the
                        // save, so no new nodes reach the file.
                        foreach (XmlNode xNode in where.ChildNodes)                             // Check for Duplicate Report display names.
                        {
                            // Every existing child must carry the title attribute, or reading its
                            // Value fails.
                            if (String.Compare(((TXMLEntry)_entries[i]).title, xNode.Attributes[Properties.Settings.Default.RptXMLTitleAttribute].Value.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                MessageBox.Show(string.Format(Properties.Resources.enterNewRptName, ((TXMLEntry)_entries[i]).title), "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                DialogResult = DialogResult.None;
                                // Selects the offending file and loads its settings, so the user
                                // lands on the title box to rename it.
                                lvFilenames.Items[i].Selected = true;
                                lvFilenames_ItemActivate(lvFilenames.Items[i], null);
                                txtbxRptTitle.Focus();
                                return;
                            }
                        }
                        XmlAttribute titleLocation = doc.CreateAttribute(Properties.Settings.Default.RptXMLTitleAttribute);
                        titleLocation.Value = ((TXMLEntry)_entries[i]).title;
                        XmlAttribute filenameLocation = doc.CreateAttribute(Properties.Settings.Default.RptXMLFileNameAttribute);
                        filenameLocation.Value = lvFilenames.Items[i].Text;
                        // Each report element gets this child with the text "false" before any
                        // package child.
                        XmlNode Location = doc.CreateNode(XmlNodeType.Element, Properties.Settings.Default.RptXMLEOSTag, null);
                        Location.InnerText = "false";
                        PKGType.AppendChild(Location);
                        foreach (string pkg in ((TXMLEntry)_entries[i]).packages)
                        {
                            // Item 0 only toggles the other items, so it is never written as a
                            // package.
                            if (pkg != chkbxsPackages.Items[0].ToString())
                            {
                                XmlNode Pkg = doc.CreateNode(XmlNodeType.Element, Properties.Settings.Default.RptXMLPkgTag, null);
                                Pkg.InnerText = pkgLongStrToAbbrv(pkg);
                                PKGType.AppendChild(Pkg);
                            }
                        }
                        // The attributes are added after the children, with the title first and
                        // then the filename.
                        PKGType.Attributes.Append(titleLocation);
                        PKGType.Attributes.Append(filenameLocation);
                        where.AppendChild(PKGType);
                    }
                }
                // FileMode.Create truncates the file, and the whole document is written back.
                FileStream fs = new FileStream(cflocation, FileMode.Create);
                doc.Save(fs);
                fs.Close();
            }

            // Display information to the user.
            MessageBox.Show(cnt.ToString() + Properties.Resources.reportsAddedToTWMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// These five characters are the XML markup characters, so the title typed here never
        /// contains them.
        /// </summary>
        private void txtbxRptTitle_KeyPress(object sender, KeyPressEventArgs e)                 // Ignore characters that are not allowed in a title.
        {
            if (e.KeyChar == '&' || e.KeyChar == '>' || e.KeyChar == '<' || e.KeyChar == '\'' || e.KeyChar == '"')
                e.Handled = true;
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            string helpfilePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.LorviLinHelpFolder), "fedgen.chm");
            // Opens the compiled help file at a fixed topic id, with this form's window handle as
            // the owner.
            HH1Interop.HtmlHelp_HelpContext(Handle.ToInt32(), helpfilePath, 6246u);
        }

        /// <summary>
        /// The text must match an item's text exactly. Any other text falls to the default and maps
        /// to the individual abbreviation.
        /// </summary>
        private string pkgLongStrToAbbrv(string aTitle)                                             // Translate the package string to the abbreviation used in the Repository.
        {
            switch (aTitle)
            {
                case "Individual - 1040":
                    return Properties.Settings.Default.IndividualPkgAbbr;
                case "Fiduciary - 1041":
                    return Properties.Settings.Default.FiduciaryPkgAbbr;
                case "Partnership - 1065":
                    return Properties.Settings.Default.PartnershipPkgAbbr;
                case "C Corporation - 1120C":
                    return Properties.Settings.Default.CCorpPkgAbbr;
                case "S Corporation - 1120S":
                    return Properties.Settings.Default.SCorpPkgAbbr;
                case "Employee Benefit - 5500":
                    return Properties.Settings.Default.EmplBenefitPkgAbbr;
                case "Estate Tax - 706":
                    return Properties.Settings.Default.EstateTaxPkgAbbr;
                case "Gift Tax - 709":
                    return Properties.Settings.Default.GiftTaxPkgAbbr;
                case "Exempt Organization - 990":
                    return Properties.Settings.Default.ExemptOrgPkgAbbr;
                case "Miscellaneous":
                    return Properties.Settings.Default.MiscPkgAbbr;
                default:
                    return Properties.Settings.Default.IndividualPkgAbbr;
            }
        }

        /// <summary>
        /// ItemCheck fires before the change, so CurrentValue is the old state. If item 0 was
        /// Unchecked and is being checked, items 1 onward are checked, and the reverse unchecks
        /// them. Those calls raise ItemCheck again with indexes above 0, so they do not set
        /// anything further.
        /// </summary>
        private void chkbxsPackages_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index == 0)
            {
                if (e.CurrentValue == CheckState.Unchecked)
                {
                    for (int index = 1; index < chkbxsPackages.Items.Count; index++)
                    {
                        chkbxsPackages.SetItemCheckState(index, CheckState.Checked);
                    }
                }
                else
                {
                    for (int index = 1; index < chkbxsPackages.Items.Count; index++)
                    {
                        chkbxsPackages.SetItemCheckState(index, CheckState.Unchecked);
                    }
                }
            }
        }
    }
}
