/*
 * Runs the reports part's SelectReport as the desktop program does, with a Windows Forms timer
 * acting as the user, and checks what was printed to the console and what each screen showed.
 * Because the timer is a Forms timer, its ticks run on the test thread inside the modal loops that
 * SelectReport's screens open. Other tests drive AddReport directly and fill the IPOFiles table of
 * the year's SQLite database through ODBC. The constructor redirects Console output and patches
 * the application base; Dispose undoes the console, working folder and workstation changes that
 * single tests make.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenteDor.LorviLin.Reports;
using Xunit;

namespace FenteDorLorviLinReports.Tests
{
    /// <summary>
    /// SelectReport as the desktop program calls it, on the example installation laid beside the
    /// tests; a timer stands for the user at the screens.
    /// </summary>
    public class LorviLinReportsTests : IDisposable
    {
        /// <summary>
        /// Collects everything the part writes to Console, which the printing tests split into
        /// lines.
        /// </summary>
        readonly StringWriter printed = new StringWriter();
        readonly TextWriter console = Console.Out;
        /// <summary>
        /// Texts from report lists, viewers, label screens and message boxes, in the order the
        /// timer met them.
        /// </summary>
        readonly List<string> seen = new List<string>();
        /// <summary>
        /// Kept so Dispose can undo the tests that move into the database folder.
        /// </summary>
        readonly string workingFolder = Environment.CurrentDirectory;

        public LorviLinReportsTests()
        {
            // The part appends file names to the program folder, which ends with a separator in
            // the desktop program; the test runner's folder does not.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            // xUnit builds a new instance for every test while the AppDomain lives on, so the
            // check keeps the separator from being added again.
            if (!setup.ApplicationBase.EndsWith("/"))
                setup.ApplicationBase += "/";
            // Redirected after the setup change so that only the part's own output lands in
            // printed.
            Console.SetOut(printed);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Environment.CurrentDirectory = workingFolder;
            // Cleared so later tests are back on workstation 0, which the DCR expectation names.
            Environment.SetEnvironmentVariable("LORVILIN_WKST", null);
            // File.Delete does not throw when the file is absent, so tests that never wrote
            // setup.7 pass through.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.7"));
        }

        /// <summary>Clicks once the timer's tick is over, so the timer goes on ticking in the
        /// screen that the click opens.</summary>
        static void Click(Form form, string text)
        {
            // First throws if no button carries that exact text, including the & mnemonic, so a
            // renamed button fails the tick.
            form.BeginInvoke(() => form.Controls.OfType<Button>().First(b => b.Text == text).PerformClick());
        }

        /// <summary>Runs SelectReport while the user answers each screen: OK on report selection
        /// (or cancelButton), OK on the criteria, closes the viewer and message boxes; what each
        /// screen showed is kept in seen. atLabels, if given, stands for the user at the label
        /// screen instead.</summary>
        bool SelectReport(string package, string reportType, string userName, bool training, bool autoPrint, bool cancel = false, Action<LabelCriteria> atLabels = null)
        {
            // Ticks every 100 ms until SelectReport returns.
            var user = new Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                // A snapshot, because closing forms inside the loop would change OpenForms while
                // it is enumerated.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (form is ReportSelection selection)
                    {
                        seen.AddRange(selection.twReportListView.Items.Cast<ListViewItem>().Select(i => i.Text));
                        // The cancel flag acts only on the report selection screen; criteria
                        // screens are always confirmed.
                        Click(form, cancel ? "Cancel" : "OK");
                    }
                    else if (form is ReportCriteria)
                        Click(form, "OK");
                    else if (form is LabelCriteria && atLabels != null)
                        atLabels((LabelCriteria)form);
                    else if (form is LabelCriteria labels)
                    {
                        // The copies loaded from the user's setup are recorded before 3 is typed
                        // over them, so seen shows the stored count, e.g. "Dymo x2".
                        var copies = (TextBox)labels.Controls.Find("copiesTextBox", true)[0];
                        seen.Add(labels.Controls.Find("labelStyleComboBox", true)[0].Text + " x" + copies.Text);
                        copies.Text = "3";
                        Click(form, "&Close");
                    }
                    else if (form is ReportViewer viewer)
                    {
                        seen.Add(viewer.Text + ": " + viewer.twCrystalReportViewer.PageText);
                        form.Close();
                    }
                    else
                    {
                        // Forms without a private msgbox_text field fall back to their title
                        // through the null-conditional.
                        seen.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) ?? form.Text);
                        form.Close();
                    }
                }
            };
            user.Start();
            // The TIN is fixed for every run; Stop runs in finally so the timer cannot fire into
            // the next test if SelectReport throws.
            try { return new LorviLinReports().SelectReport(package, reportType, "123-45-6789", userName, training, autoPrint); }
            finally { user.Stop(); }
        }

        [Fact]
        public void SelectReport_DCR_PrintsWithTheSetupFilesCompanyOnItsPrinter()
        {
            // With autoPrint the report goes straight to the printer, with no viewer, and
            // SelectReport returns false.
            Assert.False(SelectReport("US", "DCR", "Clerk", false, true));

            Assert.Equal(new[]
            {
                "printer: Office Laser (Daily Collection Report)",
                "Daily Collection Report - workstation 0",
                "Main Street Tax (EFIN 123456), contact Pat Preparer, phone 217-555-0100",
            }, printed.ToString().Trim().Split('\n'));
        }

        [Fact]
        public void SelectReport_ACK_TrainingUserOnAnotherWorkstation()
        {
            // Workstation 7 picks up setup.7, whose ReportPrinter replaces the Office Laser
            // printer seen on workstation 0.
            Environment.SetEnvironmentVariable("LORVILIN_WKST", "7");
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.7"), "[Setup]\nReportPrinter=Front Desk\n");

            Assert.False(SelectReport("US", "ACK", "Clerk", true, true));

            Assert.Equal(new[]
            {
                "printer: Front Desk (Acknowledgement Report (training))",
                "Acknowledgements received - workstation 7",
                "Rejects for workstation 7, form feed between rejects: false",
            }, printed.ToString().Trim().Split('\n'));
        }

        [Fact]
        public void SelectReport_ListedReport_PickedAndViewed()
        {
            // Without autoPrint the picked report opens in the viewer, so seen holds the list
            // title and then the viewer's title and page.
            Assert.False(SelectReport("US", "LorviLinReports", "Preparer", false, false));

            Assert.Equal(new[] { "Client List", "Client List: Client List - package us, workstation 0\r\nMain Street Tax (EFIN 123456), contact Pat Preparer, phone 217-555-0100\r\n" }, seen);
        }

        [Fact]
        public void SelectReport_BusinessPackage_ListsDolTitles_UserCancels()
        {
            // Only a cancelled criteria screen counts as cancelled; this one was never shown.
            Assert.False(SelectReport("BB", "lorvilinreports", "Preparer", false, false, cancel: true));

            // The lower-case report type still lists reports, and the BB package adds the DOL
            // title to the client list.
            Assert.Equal(new[] { "Client List", "DOL Acknowledgement Summary" }, seen);
            Assert.Empty(printed.ToString());
        }

        [Fact]
        public void SelectReport_QueryLabels_OffersTheLastStyle_KeepsTheUsersChoices()
        {
            // Per-user label settings live under Users/<user name> in the program folder.
            var setup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Users", "Labeler", "UserSetup.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(setup));
            File.WriteAllText(setup, "[Labels]\nLABELMYTYPE=Dymo\nCopies=2\n");
            try
            {
                Assert.False(SelectReport("US", "querylabels", "Labeler", false, false));

                // The label screen offered the style and copy count stored in the file.
                Assert.Equal(new[] { "Dymo x2" }, seen);
                var saved = File.ReadAllLines(setup);
                // After Close the file keeps the typed 3 copies and the style, and holds StartRow
                // and PrintPhone values that were not written beforehand.
                Assert.Contains("Copies=3", saved);
                Assert.Contains("StartRow=1", saved);
                Assert.Contains("LABELMYTYPE=Dymo", saved);
                Assert.Contains("PrintPhone=False", saved);
            }
            finally { Directory.Delete(Path.GetDirectoryName(setup), true); }
        }

        [Theory]
        [InlineData("copiesTextBox", "", "&Store", "Enter number of W2-W3 copies")]
        [InlineData("topMarginTextBox", "half", "&Print", "Please enter numeric margin values.")]
        public void SelectReport_QueryLabels_AnEmptyCopiesOrWordyMarginIsAskedFor(string box, string text, string button, string message)
        {
            Environment.CurrentDirectory = DatabaseFolder;
            // The first visit fills the boxes and presses the button under test; every later visit
            // only closes the screen.
            bool pressed = false;
            Assert.False(SelectReport("US", "querylabels", "Labeler", false, false, atLabels: labels =>
            {
                if (!pressed)
                {
                    // The tested box is named last, so for copiesTextBox the empty text overwrites
                    // the "1" set earlier in the same loop.
                    foreach (var name in new[] { "copiesTextBox", "startRowTextBox", "startColTextBox", box })
                        labels.Controls.Find(name, true)[0].Text = name == box ? text : "1";
                }
                Click(labels, pressed ? "&Close" : button);
                pressed = true;
            }));

            // The label screen adds nothing to seen here, so its single entry is the message box
            // the button raised.
            Assert.StartsWith(message, Assert.Single(seen));
        }

        [Fact]
        public void AddReport_AllPackagesButOne_StaysSoAfterAnotherReportWasShown()
        {
            // Two report files are set before the form is created and shown.
            AddReport.ReportFileNames = new List<ListViewItem> { new ListViewItem("one.rpt"), new ListViewItem("two.rpt") };
            var form = new AddReport();
            form.Show();
            try
            {
                var reports = (ListView)form.Controls.Find("lvFilenames", true)[0];
                var packages = (CheckedListBox)form.Controls.Find("chkbxsPackages", true)[0];
                packages.SetItemChecked(0, true);   // the all-item checks every package
                // Unchecks one package after the all-item checked them all.
                packages.SetItemChecked(2, false);
                // Activates the second report and then the first through the protected
                // OnItemActivate, as a double-click would.
                foreach (int report in new[] { 1, 0 })
                {
                    reports.Items[report].Selected = true;
                    typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(reports, new object[] { EventArgs.Empty });
                }

                Assert.False(packages.GetItemChecked(2));
                // Every package but the one unchecked stays checked after switching reports.
                Assert.Equal(packages.Items.Count - 1, packages.CheckedItems.Count);
            }
            finally { form.Close(); }
        }

        /// <summary>The year's database that .ci/odbc-database makes; the part opens it by file
        /// name in the working folder.</summary>
        const string DatabaseFolder = "/var/lib/lorvilin";

        [Fact]
        public void PopulateUnprocessedJFileTable_ListsEachJFileWithItsFilersEFINAndNames()
        {
            // The connection string names the database file without a folder, so it resolves
            // against this working folder.
            Environment.CurrentDirectory = DatabaseFolder;
            // A static setting that other tests may change, so it is set explicitly.
            LorviLinReports.RepSettings.UserIsTraining = false;
            var proforma = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proforma");
            Directory.CreateDirectory(proforma);
            // JE and the TIN 123456789 in the part's base 32, least significant symbol first.
            File.WriteAllText(Path.Combine(proforma, "JEPCNRP7.ipo"), string.Empty);
            try
            {
                LorviLinReports.PopulateUnprocessedJFileTable();

                using (var conn = new OdbcConnection("Driver={SQLite3};Database=LorviLin2015.db"))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT Wkst_Id, TIN, File_Name, TP_Name, Spouse_Name, RMO_EFIN FROM IPOFiles";
                    var rows = new List<string>();
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            rows.Add(string.Join("|", Enumerable.Range(0, 6).Select(reader.GetString)));
                    Assert.Equal(new[] { "0|123456789|JEPCNRP7.ipo|JOHN|MARY|123456" }, rows);
                }
            }
            finally { Directory.Delete(proforma, true); }
        }

        [Fact]
        public void PopulateUnprocessedJFileTable_AFilerWithoutRowsGetsNoNamesOfAnother()
        {
            Environment.CurrentDirectory = DatabaseFolder;
            LorviLinReports.RepSettings.UserIsTraining = false;
            var proforma = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proforma");
            Directory.CreateDirectory(proforma);
            // Files of 123456789 (only the first six symbols are read), which has rows, and of TINs
            // that have none, in whatever order the folder lists them.
            var files = new[] { "JEPCNRP7.ipo", "JEPCNRP7A.ipo", "JEPCNRP7B.ipo", "JEPCNRP2.ipo", "JEPCNRP3.ipo", "JEPCNRP6.ipo" };
            foreach (var file in files)
                File.WriteAllText(Path.Combine(proforma, file), string.Empty);
            try
            {
                LorviLinReports.PopulateUnprocessedJFileTable();

                using (var conn = new OdbcConnection("Driver={SQLite3};Database=LorviLin2015.db"))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT File_Name, TP_Name, Spouse_Name, RMO_EFIN FROM IPOFiles ORDER BY File_Name";
                    var rows = new List<string>();
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            rows.Add(string.Join("|", Enumerable.Range(0, 4).Select(reader.GetString)));
                    // Sorted by name, the files of TINs with no rows carry empty names and EFIN
                    // rather than those of the filer listed before them.
                    Assert.Equal(new[] { "JEPCNRP2.ipo|||", "JEPCNRP3.ipo|||", "JEPCNRP6.ipo|||", "JEPCNRP7.ipo|JOHN|MARY|123456",
                        "JEPCNRP7A.ipo|JOHN|MARY|123456", "JEPCNRP7B.ipo|JOHN|MARY|123456" }, rows);
                }
            }
            finally { Directory.Delete(proforma, true); }
        }

        [Fact]
        public void SelectReport_ReportsTheUserMayNotSee_NoReportsToPrint()
        {
            // A Clerk sees none of this package's reports, so the only screen is the message box
            // and SelectReport returns true.
            Assert.True(SelectReport("US", "lorvilinreports", "Clerk", false, false));

            Assert.Equal(new[] { "There are no reports in this package to print" }, seen);
        }
    }
}
