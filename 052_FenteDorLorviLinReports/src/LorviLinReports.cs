/*
 * Builds and shows report pages for a Windows Forms host: one caller entry point decides which
 * report or label list to offer, loads the chosen Crystal Reports document, fills its parameters
 * from the workstation's setup file, and then shows or prints it. SelectReport must run first. It
 * creates the dialogs, stores the user, package, type and workstation in the shared static
 * RepSettings, and fixes the setup file path that every later DisplayReportForm overload reads.
 * Report lists come from two XML control files under the control folder, with names in the access
 * file written through the private Encode64/Decode64 pair. Other members fill a database table
 * from J file names whose TIN is packed in a 32-symbol alphabet, and reconcile the report control
 * file with the .rpt files on disk.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;
using System.Data;
using System.Data.Odbc;

using CrystalDecisions.Shared;

namespace FenteDor.LorviLin.Reports
{
    public class LorviLinReports : IReportInterface
    {
        /// <summary>
        /// Thirty-two symbols, the digits 2, 3, 6, 7, 8 and 9 followed by A to Z, so a symbol's
        /// index in this string is its 5-bit value: '2' is 0, '3' is 1, 'A' is 6 and 'Z' is 31.
        /// </summary>
        private const string BASE32CHARS = "236789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Number of symbols DecodeTinFromBase32 reads from a J file name; 6 symbols of 5 bits give
        /// 30 bits, which fits in the uint it builds.
        /// </summary>
        private const int ENCODEDSTRINGLENGTH = 6;

        /// <summary>
        /// Static, so every instance and every static DisplayReportForm overload reads and writes
        /// the same settings, including the loaded report document.
        /// </summary>
        private static ReportSettings _reportSettings = new ReportSettings();
        /// <summary>
        /// SelectReport replaces these dialog references with new instances on each call, so values
        /// left by an earlier call do not carry into the next one.
        /// </summary>
        private static ReportSelection _srForm;
        private static ReportCriteria _rcForm;
        private static LabelCriteria _lcForm;
        private static ReportViewer _rvForm;
        private static AddReport _arForm;

        /// <summary>
        /// Both are set by SelectReport from the workstation number; DisplayReportForm reads setup
        /// keys from SetupFilePath, so it must not run before SelectReport.
        /// </summary>
        private static string _setupFile;
        private static string _setupFilePath;

        /// <summary>
        /// Windows INI reader bound to the ANSI entry point: it copies the value of keyName in
        /// sectionName into returnbuffer, or defaultValue when the key or file is missing. Callers
        /// here pass 256 as the buffer size and an empty default.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32",
            EntryPoint = "GetPrivateProfileStringA",
            CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern int GetPrivateProfileString(
            string sectionName,		// section name
            string keyName,			// key name
            string defaultValue,		// default value  
            StringBuilder returnbuffer,	// destination buffer
            int bufferSize,		// size of destination buffer  
            string fileName			// path and file name 
            );

        public static ReportSettings RepSettings
        {
            get { return _reportSettings; }
            set { _reportSettings = value; }
        }

        public static ReportSelection SelectReportForm
        {
            get { return _srForm; }
            set { _srForm = value; }
        }

        public static ReportCriteria ReportCriteriaForm
        {
            get { return _rcForm; }
            set { _rcForm = value; }
        }

        public static LabelCriteria LabelCriteriaForm
        {
            get { return _lcForm; }
            set { _lcForm = value; }
        }

        public static ReportViewer ReportViewerForm
        {
            get { return _rvForm; }
            set { _rvForm = value; }
        }

        public static AddReport AddReportForm
        {
            get { return _arForm; }
            set { _arForm = value; }
        }

        public static string SetupFile
        {
            get { return _setupFile; }
            set { _setupFile = value; }
        }

        public static string SetupFilePath
        {
            get { return _setupFilePath; }
            set { _setupFilePath = value; }
        }

        /// <summary>
        /// Returns true when the report run counts as cancelled and false otherwise. The package
        /// and type are normalised, the report list is built, and then the type chooses one of four
        /// paths: the label criteria dialog, the DCR report, the acknowledgement report, or the
        /// report selection dialog.
        /// </summary>
        public bool SelectReport(string package, string reportType, string TIN,
            string userName, bool trainingUser, bool autoPrint)
        {
            SelectReportForm = new ReportSelection(package, reportType, RepSettings);
            ReportCriteriaForm = new ReportCriteria(RepSettings);
            LabelCriteriaForm = new LabelCriteria(RepSettings);
            ReportViewerForm = new ReportViewer();
            AddReportForm = new AddReport();

            RepSettings.ParamUserName = userName;
            // Type and package are lower-cased here. Later exact comparisons against lower-case
            // literals, such as "lorvilinreports" and "bb", depend on this.
            RepSettings.ParamReportType = reportType.ToLower();
            RepSettings.ParamReportPackage = package.ToLower();
            RepSettings.ParamReportTIN = TIN;
            RepSettings.UserIsTraining = trainingUser;
            RepSettings.AutoPrint = autoPrint;

            // Must run after the type, package and user name are stored above, because the list
            // query, the access filter and the title prefixes all read them.
            LoadReportListView();
            // The query label, DCR and acknowledgement types do not need the report list, so an
            // empty list stops the run only for the other types; the label type is checked again
            // below against its own style list.
            if ((ReportSelection.Reports.Count == 0
                && RepSettings.ParamReportType != Properties.Settings.Default.QueryLabelsReportType
                && RepSettings.ParamReportType.ToUpper() != Properties.Settings.Default.DCRReportType
                && RepSettings.ParamReportType.ToUpper() != Properties.Settings.Default.ACKReportType))
            {
                MessageBox.Show(Properties.Resources.noReportsMessage, "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true; // Report cancel.
            }

            // Obtain the workstation number.
            RepSettings.ParamReportWkstNum = Environment.GetEnvironmentVariable(Properties.Settings.Default.WorkstationEnvName);
            // A missing variable gives workstation "0", which makes the setup file "setup.0" in
            // the application folder.
            if (string.IsNullOrEmpty(RepSettings.ParamReportWkstNum))
            {
                RepSettings.ParamReportWkstNum = 0.ToString();
            }

            // The setup file name is the workstation number used as an extension, such as
            // "setup.3" for workstation 3.
            SetupFile = "setup." + RepSettings.ParamReportWkstNum;
            SetupFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SetupFile);

            if (string.Compare(RepSettings.ParamReportType, Properties.Settings.Default.QueryLabelsReportType, 
                StringComparison.OrdinalIgnoreCase) == 0)
            {
                // LoadReportListView fills LabelStyles instead of the list view when the type is
                // query labels, so an empty LabelStyles means no label style passed the package
                // and access checks.
                if (RepSettings.LabelStyles.Count > 0)
                {
                    LabelCriteriaForm.ShowDialog();
                }
                else
                {
                    MessageBox.Show(Properties.Resources.noReportsMessage, "Information",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true; // Report cancel.
                }
            }
            else if (string.Compare(RepSettings.ParamReportType, Properties.Settings.Default.DCRReportType, 
                StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The DCR and acknowledgement reports are fixed files in the reports folder and
                // skip the selection dialog; the workstation number is passed as the report
                // parameter.
                DisplayReportForm(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, 
                    Properties.Settings.Default.LorviLinReportsFolder), "ACTDCR.rpt"), RepSettings.ParamReportWkstNum);
            }
            else if (string.Compare(RepSettings.ParamReportType, Properties.Settings.Default.ACKReportType, 
                StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Training users get a separate acknowledgement layout file.
                if (RepSettings.UserIsTraining)
                {
                    DisplayReportForm(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                           Properties.Settings.Default.LorviLinReportsFolder), "ACTACKTRN.rpt"),
                           RepSettings.ParamReportWkstNum);
                }
                else
                {
                    DisplayReportForm(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                           Properties.Settings.Default.LorviLinReportsFolder), "ACTACK.rpt"),
                           RepSettings.ParamReportWkstNum);
                }
            }
            else
            {
                // For every other type, the user picks the report in the selection dialog.
                SelectReportForm.ShowDialog();
            }

            // The criteria dialog is created on every call, so when it was never shown it still has
            // its default DialogResult here. The label dialog's Print, Store and Close all end the
            // call as not cancelled.
            if (ReportCriteriaForm.DialogResult == DialogResult.Cancel)
            {
                return true; // Report cancel.
            }
            else
            {
                return false; // Report no cancel.
            }
        }

        /// <summary>
        /// Fills ReportSelection.Reports, or RepSettings.LabelStyles for query labels, with entries
        /// from the report control file that match the current package. Titles listed for this user
        /// in the access file are left out. Nothing is cleared or added when the selection
        /// expression is empty or the access file does not exist.
        /// </summary>
        private void LoadReportListView()
        {
            string strEnv = AppDomain.CurrentDomain.BaseDirectory;
            string strSelect = SetReportSelectionExpression();
            string strPath = Path.Combine(Path.Combine(strEnv,
                Properties.Settings.Default.LorviLinControlFolder),
                Properties.Settings.Default.LorviLinReportControlFile);
            string xmlAccessPath = Path.Combine(Path.Combine(strEnv, 
                Properties.Settings.Default.LorviLinControlFolder), 
                Properties.Settings.Default.LorviLinReportAccessFile);
            string reportPath = Path.Combine(strEnv, Properties.Settings.Default.LorviLinReportsFolder);
            bool blnAdd = true;
            XmlTextReader xmlTR;
            XmlDocument xmlDoc;
            XmlNodeList nodeList;

            // The access file has to exist even when it lists nothing for the user, because
            // without it no report is offered at all.
            if (!string.IsNullOrEmpty(strSelect) && File.Exists(xmlAccessPath))
            {
                // The exact compare against "lorvilinreports" works because SelectReport
                // lower-cased the type. Reconciling the control file comes first so the load below
                // sees its updated contents.
                if (RepSettings.ParamUserName == "Admin" && RepSettings.ParamReportType == "lorvilinreports")
                {
                    EditReportXML();
                }

                // The resolver is cleared so loading the document does not fetch external
                // resources it refers to.
                xmlTR = new XmlTextReader(xmlAccessPath);
                xmlTR.XmlResolver = null;
                xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlTR);
                xmlTR.Close();

                // Element names in the access file are encoded with Encode64, so the user name and
                // "Report" are encoded before they go into the XPath. Each node found lists a
                // title this user must not see.
                nodeList = xmlDoc.DocumentElement.SelectNodes(Properties.Settings.Default.AccessFileExpression +
                    Encode64(RepSettings.ParamUserName) + "/" + Encode64("Report"));

                xmlTR = new XmlTextReader(strPath);
                xmlTR.XmlResolver = null;
                xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlTR);
                xmlTR.Close();

                // Only the list view entries are cleared here; LabelStyles is added to without
                // being cleared first.
                ReportSelection.Reports.Clear();
                foreach (XmlNode xmlN in xmlDoc.DocumentElement.SelectNodes(strSelect))
                {
                    // The XPath selects the Package children of the report with this title; a
                    // report can name several packages, and it is added once for each one that
                    // equals the current package.
                    string strPackageSelect = strSelect + "[@title = '" + xmlN.Attributes["title"].Value + "']/Package";

                    foreach (XmlNode n in xmlDoc.DocumentElement.SelectNodes(strPackageSelect))
                    {
                        blnAdd = true;
                        // blnAdd is reset for each package node and turns false as soon as one
                        // access entry matches the title.
                        foreach (XmlNode xn in nodeList)
                        {
                            // Access entries for label types store the title with a type prefix,
                            // so "Mailing" is compared as "Query Label Mailing" for query labels
                            // and "Non-Ret Mailing" for non-returning labels.
                            string newReportTitle = xmlN.Attributes["title"].Value;

                            if (string.Compare(RepSettings.ParamReportType, 
                                Properties.Settings.Default.QueryLabelsReportType, 
                                    StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                newReportTitle = "Query Label " + newReportTitle;
                            }
                            else if (string.Compare(RepSettings.ParamReportType, 
                                Properties.Settings.Default.NonReturningLabelsType,
                                    StringComparison.OrdinalIgnoreCase) == 0) 
                            {
                                newReportTitle = "Non-Ret " + newReportTitle;
                            }

                            // The attribute name is encoded the same way as the element names, and
                            // its value is decoded before a case-insensitive compare.
                            if (string.Compare(Decode64(xn.Attributes[Encode64("title")].Value),
                                newReportTitle, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                blnAdd = false;
                                break;
                            }
                        }

                        if (blnAdd)
                        {
                            // For the main report type, reports marked EndOfSeason "true" in the
                            // control file are offered only when IsEOSRelease finds its marker
                            // file.
                            if (string.Compare(RepSettings.ParamReportType, "lorvilinreports", true) == 0)
                            {
                                string strEOSSelect = strSelect + "[@title = '" + xmlN.Attributes["title"].Value + "']/EndOfSeason";
                                XmlNodeList reportEOSNodeList;
                                reportEOSNodeList = xmlDoc.DocumentElement.SelectNodes(strEOSSelect);
                                if (string.Compare(reportEOSNodeList[0].InnerText, "true", true) == 0) // If report is EOS.
                                {
                                    if (!IsEOSRelease()) // If not EOS package release.
                                    {
                                        blnAdd = false;
                                    }
                                }
                            }

                            if (blnAdd)
                            {
                                // Package text is compared without regard to case, because
                                // ParamReportPackage was lower-cased in SelectReport.
                                if (string.Compare(n.InnerText, RepSettings.ParamReportPackage, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    if (string.Compare(RepSettings.ParamReportType, Properties.Settings.Default.QueryLabelsReportType,
                                        StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        RepSettings.LabelStyles.Add(xmlN.Attributes["title"].Value);
                                    }
                                    else
                                    {
                                        // Each list item carries the displayed title, then the
                                        // file name as the first subitem and the full path in the
                                        // reports folder as the second.
                                        ListViewItem lvItem = new ListViewItem();
                                        // Spec changes display back-end login (E1400 specification).
                                        if (RepSettings.ParamReportPackage == "bb" && xmlN.Attributes["title"].Value.Contains("IRS"))
                                        {
                                            lvItem.Text = xmlN.Attributes["title"].Value.Replace("IRS", "DOL");
                                        }
                                        else
                                        {
                                            lvItem.Text = xmlN.Attributes["title"].Value;
                                        }
                                        // The file name subitem uses the original attribute value,
                                        // so the IRS to DOL title change for package "bb" affects
                                        // only the displayed text.
                                        lvItem.SubItems.Add(xmlN.Attributes["filename"].Value);

                                        lvItem.SubItems.Add(Path.Combine(reportPath, xmlN.Attributes["filename"].Value));
                                        ReportSelection.Reports.Add(lvItem);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the lower-cased report type to the XPath setting that selects candidate reports in
        /// the control file; any unlisted type, "lorvilinreports" included, uses the main reports
        /// expression.
        /// </summary>
        private string SetReportSelectionExpression()
        {
            string strSelect = string.Empty;

            switch (RepSettings.ParamReportType)
            {
                case "mailinglabels":
                    strSelect = Properties.Settings.Default.LabelsExpression;
                    break;
                case "nonreturningclientlabels":
                    strSelect = Properties.Settings.Default.NonReturningClientLabelsExpression;
                    break;
                case "nonreturningclientlog":
                    strSelect = Properties.Settings.Default.NonReturningClientLogExpression;
                    break;
                case "querylabels":
                    strSelect = Properties.Settings.Default.QueryLabelsExpression;
                    break;
                case "lorvilinreports":
                    strSelect = Properties.Settings.Default.LorviLinReportsExpression;
                    break;
                default:
                    strSelect = Properties.Settings.Default.LorviLinReportsExpression;
                    break;
            }

            return strSelect;
        }

        /// <summary>
        /// Launches the report form with the needed report and parameters.
        /// </summary>
        /// <param name="reportName">Needed report filename.</param>
        public static void DisplayReportForm(string reportName, string reportParam)
        {
            // The same 256-character buffer is reused for every setup key below; each call
            // replaces its contents, and a missing key leaves it empty because the default is
            // empty.
            StringBuilder strRtn = new StringBuilder(256);
            string strDef = string.Empty;

            // The document is loaded only when RepSettings does not already hold a loaded report,
            // so a report loaded earlier in the same settings object is reused and only its
            // parameters are set here.
            if (!RepSettings.ReportDoc.IsLoaded)
            {
                RepSettings.ReportDoc.Load(reportName);
                if (RepSettings.ReportDoc.HasSavedData)
                {
                    RepSettings.ReportDoc.Refresh();
                }
            }

            // Acknowledgement reports take the workstation value in four parameters, plus a form
            // feed flag read from the setup file.
            if (string.Compare(RepSettings.ParamReportType, Properties.Settings.Default.ACKReportType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportParameter, reportParam);
                RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportRALParameter, reportParam);
                RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportRejectParameter, reportParam);
                RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportMailParameter, reportParam);

                // Only the exact setup value "1" turns the reject form feed on; any other value or
                // a missing key gives "false".
                GetPrivateProfileString(Properties.Settings.Default.SetupFileSetupSection, 
                    Properties.Settings.Default.RjtFormFeedIniKey, strDef,
                    strRtn, 256, SetupFilePath);

                if (strRtn.ToString() == "1")
                {
                    RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.RjtFormFeedParameter, "true");
                }
                else
                {
                    RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.RjtFormFeedParameter, "false");
                }

            }
            else if (string.Compare(Path.GetFileName(reportName).ToUpper(), "UNPROCJFILES.RPT", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The unprocessed J files report takes only the main parameter.
                RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportParameter, reportParam);
            }
            else
            {
                RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportParameter, reportParam);
                // Query label reports take only the main parameter; every other report also gets
                // the company, contact, EFIN and phone values from the setup file's transmission
                // section.
                if (string.Compare(RepSettings.ParamReportType, "querylabels", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    GetPrivateProfileString(Properties.Settings.Default.SetupFileTransmissionSection,
                        Properties.Settings.Default.SetupFileCompanyKeyName,
                        strDef, strRtn, 256, SetupFilePath);
                    RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportCompanyNameParameter, strRtn.ToString());

                    GetPrivateProfileString(Properties.Settings.Default.SetupFileTransmissionSection,
                        Properties.Settings.Default.SetupFileContactKeyName,
                        strDef, strRtn, 256, SetupFilePath);
                    RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportContactParameter, strRtn.ToString());

                    GetPrivateProfileString(Properties.Settings.Default.SetupFileTransmissionSection,
                        Properties.Settings.Default.SetupFileEFINKeyName,
                        strDef, strRtn, 256, SetupFilePath);
                    RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportEFINParameter, strRtn.ToString());

                    GetPrivateProfileString(Properties.Settings.Default.SetupFileTransmissionSection,
                        Properties.Settings.Default.SetupFilePhoneKeyName,
                        strDef, strRtn, 256, SetupFilePath);
                    RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportPhoneParameter, strRtn.ToString());

                    // The DCR report gets no current package parameter; every other non-label
                    // report does.
                    if (string.Compare(RepSettings.ParamReportType, Properties.Settings.Default.DCRReportType,
                        StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        RepSettings.ReportDoc.SetParameterValue(Properties.Settings.Default.ReportCurrentPkgParam, RepSettings.ParamReportPackage);
                    }
                }
            }

            // The parameterless overload does the display or print and closes the document.
            DisplayReportForm();
        }

        /// <summary>
        /// Loads the named report file unconditionally and refreshes it if it was saved with data.
        /// Unlike the two-argument overload, it sets no parameters before display.
        /// </summary>
        public static void DisplayReportForm(string reportName)
        {
            RepSettings.ReportDoc.Load(reportName);
            if (RepSettings.ReportDoc.HasSavedData)
            {
                RepSettings.ReportDoc.Refresh();
            }

            DisplayReportForm();
        }

        /// <summary>
        /// Shows or prints the report already loaded in RepSettings.ReportDoc and closes it. It
        /// works in the user's Personal folder and restores the previous working directory
        /// afterwards, even when an exception is thrown.
        /// </summary>
        public static void DisplayReportForm()
        {
            StringBuilder strRtn = new StringBuilder(256);
            // The label data file is the spooler folder plus the storage file name with the
            // workstation number appended; the parts are joined without separators, so the
            // settings have to supply them.
            string xmlFile = AppDomain.CurrentDomain.BaseDirectory + Properties.Settings.Default.LorviLinSpoolerFolder +
                Properties.Settings.Default.XMLLabelStorageFileName + RepSettings.ParamReportWkstNum;

            string currdir = Environment.CurrentDirectory;
            try
            {
                // If the Personal folder cannot be set as the working directory, the old directory
                // is kept and the report still runs.
                try
                {
                    Environment.CurrentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                catch (Exception)
                {
                    Environment.CurrentDirectory = currdir;
                }

                // Query label reports take their rows from the XML file written for this
                // workstation, not from a database connection.
                if (string.Compare(RepSettings.ParamReportType, "querylabels", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    DataSet dsLabels = new DataSet();
                    dsLabels.ReadXml(xmlFile);
                    RepSettings.ReportDoc.SetDataSource(dsLabels);
                }

                // Training users have each table pointed at the training data source, named by
                // formatting the training DSN with the four-digit year.
                if (RepSettings.UserIsTraining)
                {
                    ConnectionInfo ccTraining = new ConnectionInfo();
                    ccTraining.ServerName = string.Format(Properties.Settings.Default.LorviLinTrainingDSN, Properties.Settings.Default.FourDigitYear);
                    ccTraining.UserID = string.Empty;
                    ccTraining.Password = string.Empty;
                    ccTraining.IntegratedSecurity = false;
                    ccTraining.Type = ConnectionInfoType.CRQE;
                    // The filename check matches both ACTACK.rpt and ACTACKTRN.rpt, so neither
                    // acknowledgement layout is repointed.
                    if (!RepSettings.ReportDoc.FileName.ToLower().Contains("actack")) //Only reports using LorviLin table names need to be pointed at the training database.
                    {
                        foreach (CrystalDecisions.CrystalReports.Engine.Table table in RepSettings.ReportDoc.Database.Tables)
                        {
                            TableLogOnInfo tliTraining = table.LogOnInfo;
                            tliTraining.ConnectionInfo = ccTraining;
                            table.ApplyLogOnInfo(tliTraining);
                        }
                    }
                }

                // The author field is set on every run and the viewer caption comes from the
                // report's own title.
                RepSettings.ReportDoc.SummaryInfo.ReportAuthor = Properties.Settings.Default.AppName + " " + Properties.Settings.Default.FourDigitYear;
                ReportViewerForm.Text = RepSettings.ReportDoc.SummaryInfo.ReportTitle;
                ReportViewerForm.twCrystalReportViewer.ReportSource = RepSettings.ReportDoc;

                // Auto-print sends the report to the printer named in the setup file without
                // opening the viewer; an empty name is passed through as it stands.
                if (RepSettings.AutoPrint)
                {
                    RepSettings.PrintDestination = Properties.Settings.Default.PrinterDestination;
                    GetPrivateProfileString(Properties.Settings.Default.SetupFileSetupSection,
                        Properties.Settings.Default.SetupFileReportPrinterName,
                        string.Empty, strRtn, 256, SetupFilePath);
                    RepSettings.ReportDoc.PrintOptions.PrinterName = strRtn.ToString();
                    // One collated copy is printed.
                    RepSettings.ReportDoc.PrintToPrinter(1, true, 0, 0);
                }
                else
                {
                    // ShowDialog blocks until the viewer closes, so the document is closed below
                    // only after the user is done with it.
                    ReportViewerForm.ShowDialog();
                    ReportViewerForm.BringToFront();
                }

                // Closing the document means the next two-argument DisplayReportForm call loads
                // its file again.
                RepSettings.ReportDoc.Close();

                // The label data file is deleted once used, so a later label run cannot pick up
                // stale rows.
                if (string.Compare(RepSettings.ParamReportType, "querylabels", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (File.Exists(xmlFile))
                    {
                        File.Delete(xmlFile);
                    }
                }
            }
            finally
            {
                // The working directory is restored only when it differs without regard to case.
                if (string.Compare(Environment.CurrentDirectory, currdir, true) != 0)
                {
                    Environment.CurrentDirectory = currdir;
                }
            }
        }

        /// <summary>
        /// Joins the base directory, reports folder, query label prefix, the given text and the
        /// extension with no separators added, so the settings have to carry any path separator.
        /// </summary>
        public static string BuildReportFileName(string fileText)
        {
            return AppDomain.CurrentDomain.BaseDirectory + Properties.Settings.Default.LorviLinReportsFolder +
                   Properties.Settings.Default.QueryLabelPrefix + fileText + Properties.Settings.Default.ReportFileExtension;
        }

        /// <summary>
        /// Reverses Encode64, turning each character of the Base64String setting back into 6 bits
        /// and giving a character for every 8 bits collected. For example, indexes 16, 20, 8 give
        /// 'A' (65) and 'B' (66). Any character not in the setting makes the whole result an empty
        /// string.
        /// </summary>
        private string Decode64(string aString)
        {
            int iAccumulatedBits = 0;
            int iHolder = 0;
            int iOutput = 0;
            string strRtn = null;

            for (int i = 0; i < aString.Length; ++i)
            {
                // The index of the character in the alphabet setting is its 6-bit value.
                iOutput = Properties.Settings.Default.Base64String.IndexOf(aString[i]);

                if (iOutput >= 0) // Encoded character found!
                {
                    // Traced for 16, 20, 8: holder 16 with 6 bits; then 16*64+20 = 1044 with 12
                    // bits, and taking 8 leaves 4 bits, so 1044>>4 = 65 'A' and the holder becomes
                    // 1044%16 = 4.
                    iHolder = (iHolder * 64) + iOutput;
                    iAccumulatedBits += 6;
                    // Next, 4*64+8 = 264 with 10 bits; taking 8 leaves 2, so 264>>2 = 66 'B' and
                    // the holder becomes 0. The padding bits left over at the end are dropped.
                    if (iAccumulatedBits >= 8)
                    {
                        iAccumulatedBits -= 8; // Remove a byte from the totals.
                        iOutput = iHolder >> iAccumulatedBits; // Strip a byte from holder.
                        iHolder = iHolder % (1 << iAccumulatedBits); // Remove left character bits from int.
                        // Keeps only the low byte of the value shifted out.
                        iOutput = iOutput % 256;

                        strRtn = strRtn + ((char)iOutput);
                    }
                }
                else
                {
                    return string.Empty;
                }
            }

            return strRtn;
        }

        /// <summary>
        /// Packs each character as 8 bits and emits one character of the Base64String setting per 6
        /// bits, with no '=' padding. For "AB", 'A' (65) gives index 65/4 = 16, which leaves
        /// remainder 1; 'B' makes the holder 1*256+66 = 322, which gives 322/16 = 20 and leaves 2.
        /// The tail then gives 2&lt;&lt;2 = 8, so the indexes are 16, 20, 8.
        /// </summary>
        private string Encode64(string aString)
        {
            string strRtn = null;
            int iAccumulatedBits = 0;
            int iHolder = 0;
            int iOutput = 0;

            for (int i = 0; i < aString.Length; ++i)
            {
                iOutput = aString[i]; // Store next character value (0-255) into the output variable.
                iHolder = (iHolder * 256) + iOutput; // Shift holder left 8 bits and add character.
                iAccumulatedBits = iAccumulatedBits + 8; // Encoding 8 bits!

                // Each pass takes the top 6 of the bits held; 8 new bits per character always
                // leave 0, 2 or 4 bits for the next round.
                while (iAccumulatedBits >= 6)
                {
                    iAccumulatedBits = iAccumulatedBits - 6; // Remove 6 bits from holder.
                    iOutput = iHolder / (1 << iAccumulatedBits); // Get next 6 bits.
                    iHolder = iHolder % (1 << iAccumulatedBits); // Remove next 6 bits.

                    strRtn = strRtn + Properties.Settings.Default.Base64String[iOutput].ToString(); // Record character based on 6 bit index.
                }
            }

            // With 2 or 4 bits left, they are shifted up to fill a 6-bit index, so the last
            // character's low bits are zero.
            if (iAccumulatedBits > 0) // If character did not end at 6 bit boundary, zero-pad the right part of the last character.
            {
                iOutput = iHolder << (6 - iAccumulatedBits); // Shift zero's into right part of holder.
                strRtn = strRtn + Properties.Settings.Default.Base64String[iOutput].ToString();
            }

            return strRtn;
        }

        /// <summary>
        /// Creates temporary table with filer names from J files in the selected workstation's IPO directory.
        /// </summary>
        public static void PopulateUnprocessedJFileTable()
        {
            // Clears the workstation table, then inserts one row for each J file in the proforma
            // folder. Each row holds the workstation, the TIN decoded from the file name, the file
            // name, the taxpayer and spouse names, the linked EFIN and the file's creation date.
            // Training users read from the Training subfolder and use the training connection
            // string.
            string ippPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.LorviLinProformaFolder);
            string filerTin = string.Empty;
            string spouseName = string.Empty;
            string tpName = string.Empty;
            string fileDate = string.Empty;
            // These values are declared once, outside the loop, and are reset for each file so a
            // lookup that finds no row leaves them empty.
            string rmoEFIN = string.Empty;
            // Get the workstation ID from the server, but set a default workstation ID in case the ID cannot be obtained.
            string wkstID = string.Empty;
            // Workstation "0" is used both when the variable is empty and when reading it throws.
            try
            {
                wkstID = Environment.GetEnvironmentVariable(Properties.Settings.Default.WorkstationEnvName);
                if (string.IsNullOrEmpty(wkstID))
                {
                    wkstID = 0.ToString();
                }
            }
            catch
            {
                wkstID = 0.ToString();
            }

            // Open connection to LorviLin database.
            string connectionString = string.Format(Properties.Settings.Default.LorviLinConnectionString, Properties.Settings.Default.FourDigitYear);

            // Both the folder and the connection switch together, so training files are written to
            // the training database.
            if (RepSettings.UserIsTraining)
            {
                ippPath = Path.Combine(ippPath, "Training");
                connectionString = string.Format(Properties.Settings.Default.LorviLinTrainingConnectionString, Properties.Settings.Default.FourDigitYear);
            }
            using (OdbcConnection conn = new OdbcConnection(connectionString))
            {
                // Open a connection to the LorviLin database.
                conn.Open();

                // Now we need to create the temporary table for storing the file recipient.
                OdbcCommand cmd = conn.CreateCommand();
                //It's not really useful to have ipofiles stack up on the workstation table after processing. Let's clear this table each time we run the report.
                //Our file importer uses an insert only strategy. If we don't clear the ipofiles table, old J file records will be left hanging around.
                //Also if the recipient.xml and employer.xml files from different filers do not include the same attributes, the import will fail inserting the NULL values from the old file.
                //This was occurring when we added the PPN attribute to the recipient.xml file.
                cmd.CommandText = Properties.Settings.Default.ClearIPOFilesCommandText;
                // The table is cleared before any insert, so after a successful run it holds only
                // rows from files present now.
                cmd.ExecuteNonQuery();

                // Process only J files
                foreach (string jFileName in Directory.GetFiles(ippPath, "JE*.ipo"))
                {
                    // Pull all the necessary information from the J file.
                    filerTin = DecodeTinFromBase32(Path.GetFileName(jFileName));
                    // The date is the file's creation time in the short date format of the current
                    // culture.
                    fileDate = Directory.GetCreationTime(jFileName).ToShortDateString();
                    rmoEFIN = string.Empty;
                    tpName = string.Empty;
                    spouseName = string.Empty;

                    // Find the linked RMO EFIN from the TaxYear table.
                    cmd.CommandText = Properties.Settings.Default.SelectEFINCommandText;
                    // The TIN parameter added here stays on the command for the name lookup below,
                    // which runs without clearing parameters.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new OdbcParameter("TIN", filerTin));
                    // Only the first row is used; with no row, rmoEFIN stays empty and the insert
                    // still runs.
                    OdbcDataReader efinReader = cmd.ExecuteReader();
                    try
                    {
                        if (efinReader.Read())
                        {
                            rmoEFIN = efinReader.GetString(0);
                        }
                    }
                    finally
                    {
                        efinReader.Close();
                    }

                    // Now call the Filer table to pull the first and last name of the recipient associated with the J file.
                    // It takes the same TIN parameter as the EFIN lookup.
                    cmd.CommandText = Properties.Settings.Default.SelectTPNameCommandText;
                    // With no matching row, both names stay empty. GetString on a NULL column
                    // would throw, so both columns must hold text when a row is found.
                    OdbcDataReader nameReader = cmd.ExecuteReader();
                    try
                    {
                        if (nameReader.Read())
                        {
                            tpName = nameReader.GetString(0).Trim(); //Remove extra spaces from right side
                            spouseName = nameReader.GetString(1).Trim(); //Remove extra spaces from right side
                        }
                    }
                    finally
                    {
                        nameReader.Close();
                    }

                    // Call the workstation control table to store the information into our temporary table.
                    // The values go to the ? markers in this order.
                    cmd.CommandText = Properties.Settings.Default.InsertCommandText;
                    cmd.Parameters.Clear();
                    // ODBC parameters are positional, so the order of this array must match the
                    // order of the ? markers in InsertCommandText.
                    foreach (string value in new[] { wkstID, filerTin, Path.GetFileName(jFileName), tpName, spouseName, rmoEFIN, fileDate })
                        cmd.Parameters.Add(new OdbcParameter(string.Empty, value));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return value;
            }

            return value.Replace("'", "''");
        }

        /// <summary>
        /// Decodes a TIN from a base32 value in the J file name.
        /// </summary>
        /// <param name="jFileName">The full name of the J file from which to get the TIN.</param>
        /// <returns>A string containing the numeric version of the ID.</returns>
        private static string DecodeTinFromBase32(string jFileName)
        {
            // Turns a J file name such as "JE322222.ipo" into the decimal TIN by dropping the
            // first two characters and the extension, then reading six 5-bit symbols with the
            // first symbol as the lowest bits.
            int i = 0;
            uint b32 = 0;

            // The two leading characters are removed on the assumption that the name starts with
            // "JE", as the file search pattern makes it.
            string encodedTIN = jFileName.Remove(0, 2);
            //Some J files now have .xml extensions, so we need to strip invalid characters from encodedTIN.
            encodedTIN = encodedTIN.Replace(Path.GetExtension(jFileName), "");

            // Obtain base32 value of the 6 characters from 5.
            for (i = ENCODEDSTRINGLENGTH - 1; i > -1; i--)
            {
                // The loop runs from the last symbol down to the first, so the first symbol is
                // shifted least: "322222" gives 1, and "232222" gives 32 because its '3' is
                // shifted once more.
                b32 <<= 5;
                b32 |= (uint)CharacterToNumber(encodedTIN[i]);
            }

            // Return numerical value string.
            return b32.ToString();
        }

        /// <summary>
        /// Returns the symbol's index in BASE32CHARS, which is its 5-bit value, or -1 when the
        /// character is not one of the 32 symbols; the comparison is case-sensitive.
        /// </summary>
        private static int CharacterToNumber(char _character)
        {
            int i = 0;
            int no = -1;

            for (i = 0; i < BASE32CHARS.Length; i++)
            {
                if (BASE32CHARS[i] == _character)
                {
                    no = i;
                    break;
                }
            }

            return no;
        }
        
        /// <summary>
        /// Compares the .rpt files in the reports folder with the file names listed in the report
        /// control file. Unlisted files go into AddReport.ReportFileNames, and listed files missing
        /// from disk are removed from the control file and saved. It then offers the AddReport
        /// dialog, and it is called only for the Admin user on the main report type.
        /// </summary>
        private void EditReportXML()
        {
            //Update the report Access control file if report files exist in the 
            //AC\Programs folder that are not listed in the XML Access control file.
            string xmlReportPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                Properties.Settings.Default.LorviLinControlFolder),Properties.Settings.Default.LorviLinReportControlFile);
            string reportPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.LorviLinReportsFolder);
            List<string> reportFiles = new List<string>();
            // Only the top level of the reports folder is searched.
            reportFiles.AddRange(Directory.GetFiles(reportPath,"*.rpt"));

            //Get a list of files in the AC\Programs folder.
            for (int i = 0; i < reportFiles.Count; i++)
            {
                // The folder path is removed and the name lower-cased so the names match the
                // lower-cased names taken from the XML below.
                reportFiles[i] = reportFiles[i].Replace(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Properties.Settings.Default.LorviLinReportsFolder), "");
                reportFiles[i] = reportFiles[i].ToLower();
                if (reportFiles[i] == Properties.Settings.Default.AckRptFileName
                    || reportFiles[i] == Properties.Settings.Default.DCRRptFileName
                    || reportFiles[i] == Properties.Settings.Default.AckTrainingRptFileName
                    || reportFiles[i] == Properties.Settings.Default.TemplateReportFileName) //Ack.rpt and DCR.rpt are always loaded by default.
                {
                    // Stepping the index back after RemoveAt keeps the next entry, which has just
                    // moved into this slot, from being skipped.
                    reportFiles.RemoveAt(i);
                    i--;
                }
            }

            //Get a list of files listed in the AC\Controls\reports.xml file.
            XmlTextReader xmlTR = new XmlTextReader(xmlReportPath);
            // The resolver is cleared so loading does not fetch external resources.
            xmlTR.XmlResolver = null;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlTR);
            xmlTR.Close();

            XmlNodeList nodeList;
            // Only the first node found by the root expression is used; file names are read from
            // the children of each of its child elements, and each must carry the file name
            // attribute.
            nodeList = xmlDoc.DocumentElement.SelectNodes(Properties.Settings.Default.LorviLinReportsRootExpression);
            List<string> accessFiles = new List<string>();
            foreach (XmlNode xmlNode in nodeList.Item(0).ChildNodes)
            {
                foreach (XmlNode childNode in xmlNode)
                {
                    accessFiles.Add(childNode.Attributes[Properties.Settings.Default.RptXMLFileNameAttribute].Value.ToLower());
                }
            }

            //Get a list of files that are not listed in the AC\Controls\reports.xml file.
            AddReport.ReportFileNames.Clear();
            // Names in reportFiles already had the folder path removed above, so the Replace in
            // this check normally changes nothing.
            foreach (string filePath in reportFiles)
            {
                if(!accessFiles.Contains(filePath.Replace(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    Properties.Settings.Default.LorviLinReportsFolder), "")))
                {
                    ListViewItem newItem = new ListViewItem();
                    newItem.Text = filePath;
                    AddReport.ReportFileNames.Add(newItem);
                }
            }

            //Now remove deleted reports from the AC\Controls\reports.xml file.
            List<string> deletedRpts = new List<string>();
            // The client organizer letter is kept in the control file even when its file is not in
            // the reports folder.
            foreach (string xmlAccessFile in accessFiles)
            {
                if ((string.Compare(xmlAccessFile, Properties.Settings.Default.ClientOrganizerLetterFileName, 
                    StringComparison.OrdinalIgnoreCase) != 0) && (!reportFiles.Contains(xmlAccessFile))) //If file name in XML file is Clorg.rpt and it's not in AC/Programs. do not delete node.
                {
                    deletedRpts.Add(xmlAccessFile);
                }
            }

            // The control file is rewritten only when at least one entry was removed; when files
            // were only added, it is left as it was.
            if (deletedRpts.Count > 0)
            {
                // Removal compares each child's file name attribute, lower-cased, with the names
                // collected above.
                XmlNode rootNode = xmlDoc.SelectSingleNode(Properties.Settings.Default.LorviLinReportsParentExpression);
                foreach (string xmlAccessFile in deletedRpts)
                {
                    foreach (XmlNode childNode in rootNode.ChildNodes)
                    {
                        if (childNode.Attributes[Properties.Settings.Default.RptXMLFileNameAttribute].Value.ToLower() == xmlAccessFile)
                        {
                            rootNode.RemoveChild(childNode);
                        }
                    }
                }

                //Save the updated file.
                System.IO.FileStream fs = new System.IO.FileStream(xmlReportPath, System.IO.FileMode.Create);
                // FileMode.Create replaces the existing control file with the edited document.
                xmlDoc.Save(fs);
                fs.Close();
            }

            //Show the Add Report form if there are files to add.
            if (AddReport.ReportFileNames.Count > 0 && MessageBox.Show(Properties.Resources.updateReportXMLFileMessage,
                "Information", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                // The dialog opens only on Yes; No and Cancel both skip it, and the lists stay
                // filled in AddReport.ReportFileNames.
                AddReportForm.ShowDialog();
            }
        }

        /// <summary>
        /// Reports whether the end-of-season package is installed by checking for one marker file.
        /// Its path joins the installation folder, the package abbreviation, "calc.", the last two
        /// digits of the four-digit year, and "A", with no separators added.
        /// </summary>
        private static bool IsEOSRelease()
        {
            return File.Exists(Properties.Settings.Default.LorviLinInstallationFolder + Properties.Settings.Default.ClientOrgPkgAbbr + "calc."
                + Properties.Settings.Default.FourDigitYear.Substring(2) + "A");
        }
    }
}
