/*
 * Collects label options from the user, spools address labels and prints them through a Crystal
 * Reports document. On load, last-used values are read from a per-user UserSetup.ini, and the
 * number of labels already stored is read from a per-workstation XML spool file. Store runs an
 * ODBC query and appends one spool record per copy. Print validates the input, saves the margins,
 * stores the current label, pads the spool with blank records for the starting position, applies
 * the margins and shows the report. It then writes the next free row and column back into the text
 * boxes, so FormClosing saves them to the ini file.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using FenteDor.LorviLin.Reports.Properties;

namespace FenteDor.LorviLin.Reports
{
    public partial class LabelCriteria : Form
    {
        /// <summary>
        /// Reads a key from an INI section into the buffer, returning at most bufferSize characters
        /// and falling back to defaultValue when the key is missing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileStringA", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string sectionName, string keyName, string defaultValue, StringBuilder returnbuffer, int bufferSize, string fileName);

        /// <summary>
        /// Writes one key into an INI section, creating the file, section or key as needed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA")]
        private static extern long WriteValueA(string sectionName, string keyName, string entry, string fileName);

        /// <summary>
        /// Shared with the caller; it supplies the report document, the list of label styles and
        /// the user, workstation, TIN and package parameters used for file paths and the query.
        /// </summary>
        private ReportSettings repSettings;
        /// <summary>
        /// Holds the last non-Dymo starting row, so it can be put back after a Dymo style has
        /// forced the row to 1.
        /// </summary>
        private string tempStartRow;
        /// <summary>
        /// Holds the last non-Dymo starting column, used the same way as tempStartRow.
        /// </summary>
        private string tempStartCol;

        public LabelCriteria(ReportSettings reportSettings)
        {
            InitializeComponent();
            // The settings are only kept here; every file path and the report itself are resolved
            // later, in Load and the event handlers.
            repSettings = reportSettings;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Store and Print also end up here through PerformClick, and the designer registers
            // this button as the form's CancelButton.
            this.DialogResult = DialogResult.Cancel;
        }

        private void LabelCriteria_Load(object sender, EventArgs e)
        {
            // The one StringBuilder is reused by every INI read below, so each value has to be
            // copied out with ToString before the next call overwrites it.
            string userSetupFile = string.Empty;
            StringBuilder sbTemp = new StringBuilder(256);
            string cDefault = string.Empty;

            // Set the Store and Print button tooltips
            string XMLfilename = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinSpoolerFolder + Settings.Default.XMLLabelStorageFileName + repSettings.ParamReportWkstNum;
            // The spool file is named per workstation, so the stored count only covers labels
            // queued on this workstation.
            if (File.Exists(XMLfilename))
            {
                XmlTextReader reader = new XmlTextReader(XMLfilename);

                XmlDocument doc = new XmlDocument();
                doc.Load(reader);

                // Each stored label has one Tin element, so the node count is the number of labels
                // waiting to print.
                XmlNodeList tins = doc.SelectNodes("//Tin");
                toolTip.SetToolTip(this.storeButton, "Store this label for printing later (" + tins.Count.ToString() + " currently stored for printing)");
                toolTip.SetToolTip(this.printButton, "Print this plus " + tins.Count.ToString() + " stored label(s)");

                reader.Close();
            }
            else
            {
                toolTip.SetToolTip(this.storeButton, "Store this label for printing later");
                toolTip.SetToolTip(this.printButton, "Print this label");
            }

            // Load the label styles into the combobox
            foreach (string oLabelStyle in repSettings.LabelStyles)
            {
                labelStyleComboBox.Items.Add(oLabelStyle);
            }

            // The INI path is per user: base directory, user folder, user name, then
            // UserSetup.ini.
            userSetupFile = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinUserFolder + repSettings.ParamUserName + "\\UserSetup.ini";

            // Get the last used LABELMYTYPE from UserSetup.ini and select that in the combobox
            GetPrivateProfileString(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupLabelTypeName, cDefault, sbTemp, 256, userSetupFile);
            // A saved style is used only if it is still in the list; otherwise the first style is
            // chosen.
            if (labelStyleComboBox.Items.Contains(sbTemp.ToString()))
            {
                labelStyleComboBox.Text = sbTemp.ToString();
            }
            else
            {
                labelStyleComboBox.Text = labelStyleComboBox.Items[0].ToString();
            }

            // Dymo labels always start at row 1, column 1
            if ((string.Compare(labelStyleComboBox.Text, "DymoSSN", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(labelStyleComboBox.Text, "Dymo", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(labelStyleComboBox.Text, "DymoName", StringComparison.OrdinalIgnoreCase) == 0))
            {
                // Dymo styles print one label at a time, so the position is fixed at 1,1 and
                // locked against editing.
                startRowTextBox.Text = "1";
                startColTextBox.Text = "1";
                startRowTextBox.Enabled = false;
                startColTextBox.Enabled = false;
            }
            else
            {
                // Get the last used starting row/col from UserSetup.ini
                GetPrivateProfileString(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupStartingRowName, cDefault, sbTemp, 256, userSetupFile);
                startRowTextBox.Text = sbTemp.ToString();
                GetPrivateProfileString(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupStartingColName, cDefault, sbTemp, 256, userSetupFile);
                startColTextBox.Text = sbTemp.ToString();
                // Remembered so the style-change handler can restore these values after a Dymo
                // style has reset them to 1.
                tempStartRow = startRowTextBox.Text;
                tempStartCol = startColTextBox.Text;
            }

            // Get the last used # of copies from UserSetup.ini
            GetPrivateProfileString(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupCopiesName, cDefault, sbTemp, 256, userSetupFile);
            copiesTextBox.Text = sbTemp.ToString();

            // Get last used print phone from UserSetup.ini
            GetPrivateProfileString(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupPrintPhone, cDefault, sbTemp, 256, userSetupFile);
            // The flag is saved as bool.ToString(), so only the exact text "True" checks the box.
            printPhoneCheckBox.Checked = sbTemp.ToString() == "True";

            // Clear is useful only while a spool file exists.
            clearButton.Enabled = File.Exists(XMLfilename);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            // Row, column and copies are later converted with Convert.ToInt16, so empty text has
            // to be rejected before that.
            if (startRowTextBox.Text == "" || startColTextBox.Text == "" || copiesTextBox.Text == "")
            {
                MessageBox.Show(Resources.EnterCopiesRowColLblMsg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            float marginValue;
            // Blank margins are allowed and later mean 0; any text that is present must parse as a
            // float.
            if ((!string.IsNullOrEmpty(topMarginTextBox.Text) && !float.TryParse(topMarginTextBox.Text, out marginValue)) ||
                (!string.IsNullOrEmpty(leftMarginTextBox.Text) && !float.TryParse(leftMarginTextBox.Text, out marginValue)))
            {
                MessageBox.Show("Please enter numeric margin values.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            // Saved before printing, so the next time this style is chosen, setMargins reloads
            // these values.
            SaveMargins();

            string xmlFile = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinSpoolerFolder + Settings.Default.XMLLabelStorageFileName + repSettings.ParamReportWkstNum;

            // Count number of records in Label Data file for placement purposes
            int counts = 0;
            // Counted before Store adds the new labels, so counts covers only labels that were
            // queued earlier.
            if (File.Exists(xmlFile))
            {
                XmlTextReader textReader = new XmlTextReader(xmlFile);

                XmlDocument doc = new XmlDocument();
                doc.Load(textReader);

                XmlNodeList tins = doc.SelectNodes("//Tin");
                counts = tins.Count;

                textReader.Close();
            }

            // First write these new labels to the spool file
            this.storeButton.PerformClick();

            // Handle the Phone # checkbox
            ProcessPrintPhoneCriteria();

            int startrow = 0;
            int startcol = 0;
            // Style 5160 sheets are treated as three columns wide and every other style as two.
            // Starting at row r, column c, with n copies and k stored labels, the 0-based index of
            // the next free slot is p = (c - 1) + n + k. The next column is p % columns + 1, and
            // the next row is r + p / columns.
            if (string.Compare(labelStyleComboBox.Text, "5160", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Example with three columns: r=1, c=2, n=2, k=0 gives (2+2+0) % 3 = 1 and row
                // (2+1+0)/3 + 1 = 2. The labels fill row 1, columns 2 and 3, so printing continues
                // at row 2, column 1.
                startcol = (Convert.ToInt16(startColTextBox.Text) + Convert.ToInt16(copiesTextBox.Text) + counts) % 3;
                if (startcol == 0)
                {
                    // A remainder of 0 means the last column. Example: r=1, c=3, n=3, k=0 gives 6
                    // % 3 = 0, so column 3, and row (3+2)/3 + 1 = 2.
                    startcol = 3;
                    startrow = ((Convert.ToInt16(copiesTextBox.Text) + (Convert.ToInt16(startColTextBox.Text) - 1) + counts) / 3) + Convert.ToInt16(startRowTextBox.Text);
                }
                else
                {
                    startrow = ((Convert.ToInt16(copiesTextBox.Text) + (Convert.ToInt16(startColTextBox.Text) - 1) + counts) / 3) + Convert.ToInt16(startRowTextBox.Text);
                }
            }
            else
            {
                // Same formula for two columns. Example: r=1, c=1, n=1, k=0 gives 2 % 2 = 0, so
                // column 2, and row (1+0)/2 + 1 = 1.
                startcol = (Convert.ToInt16(startColTextBox.Text) + Convert.ToInt16(copiesTextBox.Text) + counts) % 2;
                if (startcol == 0)
                {
                    startcol = 2;
                    startrow = ((Convert.ToInt16(copiesTextBox.Text) + (Convert.ToInt16(startColTextBox.Text) - 1) + counts) / 2) + Convert.ToInt16(startRowTextBox.Text);
                }
                else
                {
                    startrow = ((Convert.ToInt16(copiesTextBox.Text) + (Convert.ToInt16(startColTextBox.Text) - 1) + counts) / 2) + Convert.ToInt16(startRowTextBox.Text);
                }
            }

            // Dymo styles always start at 1,1, so no blank padding records are needed for them.
            if ((string.Compare(labelStyleComboBox.Text, "DymoSSN", StringComparison.OrdinalIgnoreCase) != 0) &&
                (string.Compare(labelStyleComboBox.Text, "Dymo", StringComparison.OrdinalIgnoreCase) != 0) &&
                (string.Compare(labelStyleComboBox.Text, "DymoName", StringComparison.OrdinalIgnoreCase) != 0))
            {
                // By now Store has added the new labels, so the padding is inserted ahead of every
                // record in the spool.
                SetLabelPosition();
            }

            this.Hide();

            // Margins are entered in inches and stored in twips, 1440 per inch; for example, 0.5
            // inch becomes 720.
            PageMargins margins = repSettings.ReportDoc.PrintOptions.PageMargins;
            // When the report title contains DYMO in any case, the top margin is forced to a fixed
            // value and the text box is ignored.
            if (repSettings.ReportDoc.SummaryInfo.ReportTitle.ToUpper().Contains("DYMO"))
            {
                margins.topMargin = 125;
            }
            else if (!string.IsNullOrEmpty(topMarginTextBox.Text))
            {
                margins.topMargin = Convert.ToInt16((float.Parse(topMarginTextBox.Text) * 1440));
            }
            else
            {
                margins.topMargin = 0;
            }

            if (!string.IsNullOrEmpty(leftMarginTextBox.Text))
            {
                margins.leftMargin = Convert.ToInt16((float.Parse(leftMarginTextBox.Text) * 1440));
            }
            else
            {
                margins.leftMargin = 0;
            }

            repSettings.ReportDoc.PrintOptions.ApplyPageMargins(margins);

            LorviLinReports.DisplayReportForm();

            // The computed next position replaces the user's entry, so FormClosing saves where the
            // next sheet should continue.
            startRowTextBox.Text = startrow.ToString();
            startColTextBox.Text = startcol.ToString();

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shows or hides every report section whose lowercased name contains the configured phone
        /// section text. The setting value is compared as stored, without changing its case.
        /// </summary>
        private void ProcessPrintPhoneCriteria()
        {
            foreach (Section section in repSettings.ReportDoc.ReportDefinition.Sections)
            {
                if (section.Name.ToLower().Contains(Settings.Default.PhoneNumberSectionName))
                {
                    if (printPhoneCheckBox.Checked)
                    {
                        section.SectionFormat.EnableSuppress = false;
                    }
                    else
                    {
                        section.SectionFormat.EnableSuppress = true;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the current row, column, copies, style and phone flag as the user's defaults, then
        /// releases the style list and closes the report document.
        /// </summary>
        private void TWLabelCriteria_FormClosing(object sender, FormClosingEventArgs e)
        {
            string userSetupFile = string.Empty;

            // Capture the last used starting row/col and save to UserSetup.ini
            userSetupFile = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinUserFolder + repSettings.ParamUserName + "\\UserSetup.ini";

            WriteValueA(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupStartingColName, this.startColTextBox.Text.ToString(), userSetupFile);
            WriteValueA(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupStartingRowName, this.startRowTextBox.Text.ToString(), userSetupFile);
            WriteValueA(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupCopiesName, this.copiesTextBox.Text, userSetupFile);
            WriteValueA(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupLabelTypeName, this.labelStyleComboBox.Text, userSetupFile);
            WriteValueA(Settings.Default.UserSetupIniSection, Settings.Default.UserSetupPrintPhone, this.printPhoneCheckBox.Checked.ToString(), userSetupFile);

            // Cleared because Load adds the styles to the combo box again each time the form
            // opens.
            repSettings.LabelStyles.Clear();
            repSettings.ReportDoc.Close();
        }

        private void storeButton_Click(object sender, EventArgs e)
        {
            // Only copies is checked here, because row and column play no part in storing.
            if (copiesTextBox.Text == "")
            {
                MessageBox.Show(Resources.EnterCopiesRowColLblMsg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }

            OdbcConnection odbcConn = new OdbcConnection(string.Format(Settings.Default.LorviLinConnectionString, Settings.Default.FourDigitYear));
            odbcConn.Open();

            OdbcCommand label = odbcConn.CreateCommand();
            // Single quotes in the TIN and package are doubled before they are formatted into the
            // query text. The package is also upper-cased.
            label.CommandText = string.Format(Resources.SQLLabelQuery, repSettings.ParamReportTIN.ToString().Replace("'", "''"), repSettings.ParamReportPackage.ToString().ToUpper().Replace("'", "''"));

            // The query is run once per copy, so each copy becomes its own spool record.
            for (int i = 0; i < Convert.ToInt32(copiesTextBox.Text); i++)
            {
                LabelObject lo = new LabelObject();

                OdbcDataReader reader = label.ExecuteReader();
                // If the query returns several rows, each row overwrites the same object, so the
                // last row's values are the ones stored.
                while (reader.Read())
                {
                    lo.Address = reader[Settings.Default.LabelColumnAddress].ToString().Trim();
                    lo.CareOfAddress = reader[Settings.Default.LabelColumnCoAddress].ToString().Trim();
                    lo.City = reader[Settings.Default.LabelColumnCity].ToString().Trim();
                    lo.State = reader[Settings.Default.LabelColumnState].ToString().Trim();
                    lo.Zip = reader[Settings.Default.LabelColumnZip].ToString().Trim();
                    lo.PackageID = reader[Settings.Default.LabelColumnPackageID].ToString().Trim();
                    lo.ForeignCountry = reader[Settings.Default.LabelColumnFrnCountry].ToString().Trim();
                    lo.ForeignState = reader[Settings.Default.LabelColumnFrnState].ToString().Trim();
                    lo.CompanyName = reader[Settings.Default.LabelColumnCmpnyName].ToString().Trim();
                    lo.Tin = reader[Settings.Default.LabelColumnTIN].ToString().Trim();
                    lo.WorkPhone = reader[Settings.Default.LabelColumnWorkPhone].ToString().Trim();

                    // Spouse names are copied only when the filing status column is not empty and
                    // equals 2; otherwise they keep their default values.
                    if (reader[Settings.Default.LabelColumnFilingStatus].ToString() != string.Empty && Convert.ToInt32(reader[Settings.Default.LabelColumnFilingStatus]) == 2)
                    {
                        lo.SpouseFirstName = reader[Settings.Default.LabelColumnSpouseFirstName].ToString().Trim();
                        lo.SpouseLastName = reader[Settings.Default.LabelColumnSpouseLastName].ToString().Trim();
                    }

                    lo.PrimaryFirstName = reader[Settings.Default.LabelColumnPrimaryFirstName].ToString().Trim();
                    lo.PrimaryLastName = reader[Settings.Default.LabelColumnPrimaryLastName].ToString().Trim();
                }

                reader.Close();

                // Write these new labels to the XML file
                string XMLfilename = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinSpoolerFolder + Settings.Default.XMLLabelStorageFileName + repSettings.ParamReportWkstNum;
                // Only the first label ever goes through the serializer branch. Once the file
                // exists, every later copy in this loop is appended through a DataSet.
                if (File.Exists(XMLfilename))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(XMLfilename);

                    // The row values are positional, so their order must match the column order of
                    // the first table read from the spool file.
                    ds.Tables[0].Rows.Add(new object[] { lo.Tin, lo.PrimaryFirstName, lo.PrimaryLastName, lo.SpouseFirstName, lo.SpouseLastName, lo.CompanyName, lo.Address, lo.CareOfAddress, lo.State, lo.City, lo.Zip, lo.WorkPhone, lo.PackageID, lo.ForeignCountry, lo.ForeignState });

                    ds.WriteXml(XMLfilename);
                }
                else
                {
                    XmlSerializer xs = new XmlSerializer(lo.GetType());

                    FileStream fs = new FileStream(XMLfilename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    xs.Serialize(fs, lo);
                    fs.Close();
                }
            }

            label.Dispose();

            odbcConn.Close();

            // Store ends the dialog in the same way as Close; Print depends on this path when it
            // calls Store.
            this.closeButton.PerformClick();
        }

        private void LabelCriteria_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 27 is the Escape character. The designer sets KeyPreview, so the form sees it before
            // the focused control does.
            if (e.KeyChar == 27) // Esc Key
            {
                this.closeButton.PerformClick();
            }
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            string helpFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.LorviLinHelpFolder), "fedgen.chm");
            // Opens the compiled help file from the help folder at a fixed context id, using this
            // window's handle as the owner.
            HH1Interop.HtmlHelp_HelpContext(Handle.ToInt32(), helpFile, 3702u);
        }

        /// <summary>
        /// Runs on every index change. It enables Print, reloads the report and margins for the new
        /// style, and either restores or locks the starting position.
        /// </summary>
        private void labelStyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.labelStyleComboBox.Text))
            {
                printButton.Enabled = false;
            }
            else
            {
                printButton.Enabled = true;
            }

            // Empty values and the forced value "1" are not remembered, so a Dymo reset does not
            // overwrite the user's earlier position.
            if (!string.IsNullOrEmpty(startRowTextBox.Text) && (string.Compare(startRowTextBox.Text, "1") != 0))
            {
                tempStartRow = startRowTextBox.Text;
            }

            if (!string.IsNullOrEmpty(startColTextBox.Text) && (string.Compare(startColTextBox.Text, "1") != 0))
            {
                tempStartCol = startColTextBox.Text;
            }

            setMargins();

            // Non-Dymo styles get editable positions filled with the remembered values. Dymo
            // styles are pinned to 1,1.
            if ((string.Compare(labelStyleComboBox.Text, "DymoSSN", StringComparison.OrdinalIgnoreCase) != 0) &&
                (string.Compare(labelStyleComboBox.Text, "Dymo", StringComparison.OrdinalIgnoreCase) != 0) &&
                (string.Compare(labelStyleComboBox.Text, "DymoName", StringComparison.OrdinalIgnoreCase) != 0))
            {
                this.startColTextBox.Enabled = true;
                this.startRowTextBox.Enabled = true;
                startRowTextBox.Text = tempStartRow;
                startColTextBox.Text = tempStartCol;
            }
            else
            {
                startRowTextBox.Text = "1";
                startColTextBox.Text = "1";
                startColTextBox.Enabled = false;
                startRowTextBox.Enabled = false;
            }
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            // Delete all label records from the spool file
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinSpoolerFolder + Settings.Default.XMLLabelStorageFileName + repSettings.ParamReportWkstNum);
            // File.Delete does not throw when the file is missing, and disabling the button stops
            // a second delete.
            clearButton.Enabled = false;
        }

        /// <summary>
        /// Loads the report file that matches the chosen style and fills the margin boxes from
        /// saved values or from the report. The three Dymo styles each map to their own report and
        /// get fixed 0 margins.
        /// </summary>
        private void setMargins()
        {
            // SelectedItem is used here, not Text, so this needs an item to be selected.
            string labelStyle = this.labelStyleComboBox.SelectedItem.ToString();
            string cReportFileName = string.Empty;

            leftMarginTextBox.Enabled = true;
            topMarginTextBox.Enabled = true;

            // Load the correct report for the label style
            if (string.Compare(labelStyle, Settings.Default.Avery5266SSN, StringComparison.OrdinalIgnoreCase) == 0)
            {
                cReportFileName = LorviLinReports.BuildReportFileName(Settings.Default.SocialSecurityNumberAbbreviation);
            }
            else if (string.Compare(labelStyle, Settings.Default.DymoPrefix, StringComparison.OrdinalIgnoreCase) == 0)
            {
                cReportFileName = LorviLinReports.BuildReportFileName(Settings.Default.DymoPrefix);
                leftMarginTextBox.Text = "0";
                leftMarginTextBox.Enabled = false;
                topMarginTextBox.Text = "0";
                topMarginTextBox.Enabled = false;

            }
            else if (string.Compare(labelStyle, Settings.Default.DymoNamePrefix, StringComparison.OrdinalIgnoreCase) == 0)
            {
                cReportFileName = LorviLinReports.BuildReportFileName(Settings.Default.NamePrefix);
                leftMarginTextBox.Text = "0";
                leftMarginTextBox.Enabled = false;
                topMarginTextBox.Text = "0";
                topMarginTextBox.Enabled = false;
            }
            else if (string.Compare(labelStyle, Settings.Default.DymoSSNPrefix, StringComparison.OrdinalIgnoreCase) == 0)
            {
                cReportFileName = LorviLinReports.BuildReportFileName(Settings.Default.QueryDymoSSNText);
                leftMarginTextBox.Text = "0";
                leftMarginTextBox.Enabled = false;
                topMarginTextBox.Text = "0";
                topMarginTextBox.Enabled = false;
            }
            else
            {
                cReportFileName = LorviLinReports.BuildReportFileName(labelStyle);
            }

            repSettings.ReportDoc.Load(cReportFileName);
            // Refresh runs only when the report was saved with data.
            if (repSettings.ReportDoc.HasSavedData)
            {
                repSettings.ReportDoc.Refresh();
            }

            string xmlFile = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinReportsFolder + @"\LabelMargins" + repSettings.ParamReportWkstNum + ".xml";
            // Disabled margin boxes mean a Dymo style, whose zero margins were already set above.
            if ((topMarginTextBox.Enabled == true) && (leftMarginTextBox.Enabled == true))
            {
                if (File.Exists(xmlFile))
                {
                    XmlDocument docInfo = new XmlDocument();
                    docInfo.Load(xmlFile);

                    // Entries are keyed by the LabelFileName setting plus the lowercased style.
                    // The first child holds the top margin and the last child holds the left
                    // margin, matching what SaveMargins writes.
                    XmlNodeList GetMargins = docInfo.GetElementsByTagName(Settings.Default.LabelFileName + labelStyleComboBox.Text.ToLower());
                    if (GetMargins.Count > 0)
                    {
                        topMarginTextBox.Text = GetMargins[0].FirstChild.InnerText;
                        leftMarginTextBox.Text = GetMargins[0].LastChild.InnerText;
                    }
                    else
                    {
                        // Falls back to the report's own margins, converted from twips to inches
                        // and rounded to two places; for example, 1080 becomes 0.75.
                        topMarginTextBox.Text = Math.Round(repSettings.ReportDoc.PrintOptions.PageMargins.topMargin / 1440.0, 2).ToString();
                        leftMarginTextBox.Text = Math.Round(repSettings.ReportDoc.PrintOptions.PageMargins.leftMargin / 1440.0, 2).ToString();
                    }
                }
                else
                {
                    topMarginTextBox.Text = Math.Round(repSettings.ReportDoc.PrintOptions.PageMargins.topMargin / 1440.0, 2).ToString();
                    leftMarginTextBox.Text = Math.Round(repSettings.ReportDoc.PrintOptions.PageMargins.leftMargin / 1440.0, 2).ToString();
                }
            }
        }

        /// <summary>
        /// Creates or updates this style's entry in the per-workstation LabelMargins XML file,
        /// holding the top margin text followed by the left margin text.
        /// </summary>
        private void SaveMargins()
        {
            string xmlFile = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinReportsFolder + @"\LabelMargins" + repSettings.ParamReportWkstNum + ".xml";

            //If the xml file does not exist, then create a root node
            if (!File.Exists(xmlFile))
            {
                // A new file gets only an empty Labels root, so the load below always has a
                // DocumentElement to append to.
                XmlTextWriter writer = new XmlTextWriter(xmlFile, null);
                writer.WriteStartDocument();
                writer.WriteStartElement("Labels");
                writer.WriteEndElement();
                writer.Close();
            }

            //Load Files
            XmlDocument marginDocument = new XmlDocument();
            marginDocument.Load(xmlFile);

            //Create a node with new margins
            XmlNodeList GetLabelMargins = marginDocument.GetElementsByTagName(Settings.Default.LabelFileName + labelStyleComboBox.Text.ToLower());
            if (GetLabelMargins.Count > 0)
            {
                // An existing entry is overwritten in place, relying on its top-then-left child
                // order.
                GetLabelMargins[0].FirstChild.InnerText = topMarginTextBox.Text;
                GetLabelMargins[0].LastChild.InnerText = leftMarginTextBox.Text;
            }
            else
            {
                XmlElement rNode = marginDocument.CreateElement(Settings.Default.LabelFileName + labelStyleComboBox.Text.ToLower());
                XmlElement nodeTopMargin = marginDocument.CreateElement("topMargin");
                XmlText topMargin = marginDocument.CreateTextNode(topMarginTextBox.Text);
                nodeTopMargin.AppendChild(topMargin);
                rNode.AppendChild(nodeTopMargin);
                marginDocument.DocumentElement.AppendChild(rNode);

                XmlElement nodeLeftMargin = marginDocument.CreateElement("leftMargin");
                XmlText leftMargin = marginDocument.CreateTextNode(leftMarginTextBox.Text);
                nodeLeftMargin.AppendChild(leftMargin);
                rNode.AppendChild(nodeLeftMargin);
                // AppendChild on a node that is already attached moves it, so the root still holds
                // only one element for this style.
                marginDocument.DocumentElement.AppendChild(rNode);
            }

            marginDocument.Save(xmlFile);
        }

        /// <summary>
        /// Pushes the spooled labels forward by inserting blank records at the front, so the first
        /// real label lands at the chosen row and column.
        /// </summary>
        private void SetLabelPosition()
        {
            string XMLfilename = AppDomain.CurrentDomain.BaseDirectory + Settings.Default.LorviLinSpoolerFolder + Settings.Default.XMLLabelStorageFileName + repSettings.ParamReportWkstNum;

            DataSet ds = new DataSet();
            ds.ReadXml(XMLfilename);

            int columns = 0;
            if (String.Compare(labelStyleComboBox.Text, "5160", StringComparison.OrdinalIgnoreCase) == 0)
            {
                columns = 3;
            }
            else
            {
                columns = 2;
            }

            // Converts the 1-based row and column into the number of empty slots before them.
            // Example with 5160, row 2, column 2: (2-1)*3 + 2 - 1 = 4 blank records.
            int where = Convert.ToInt16(startRowTextBox.Text) - 1;
            where = (where * columns) + Convert.ToInt16(startColTextBox.Text) - 1;

            for (int i = 0; i < where; i++)
            {
                DataRow nrow = ds.Tables[0].NewRow();

                // Each blank is inserted at index 0, so all blanks end up ahead of the existing
                // labels.
                ds.Tables[0].Rows.InsertAt(nrow, 0);
            }

            ds.WriteXml(XMLfilename);
        }

        /// <summary>
        /// Raised only by a user choice, not by code setting the text. It resets position and
        /// copies to 1 for the newly picked style.
        /// </summary>
        private void labelStyleComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            startRowTextBox.Text = "1";
            startColTextBox.Text = "1";
            copiesTextBox.Text = "1";
        }

        private void LabelCriteria_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 reaches this handler because KeyPreview is on.
            if (e.KeyData == Keys.F1)
            {
                this.helpButton.PerformClick();
            }
        }

        private void startRowTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts only characters that char.IsNumber treats as numeric, plus backspace (8);
            // every other typed key is swallowed.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        private void startColTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as the row box.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        private void copiesTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as the row box; the copies value is also used as the loop count in
            // Store.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }
    }
}
