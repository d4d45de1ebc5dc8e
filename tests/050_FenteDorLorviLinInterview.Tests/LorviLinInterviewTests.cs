/*
 * Tests the interview wizard, both end to end through CreateInterview and piece by piece through
 * its beans, validators and lookups. The constructor creates a temp folder with an Export
 * subfolder, makes it the current directory and points DataDir at its Import folder; Dispose
 * restores the directory and deletes the folder. The current directory and the static interview
 * state are shared by the whole process, so the assembly turns off parallel tests. InterviewFile
 * decrypts the .int file the wizard wrote, so tests can inspect its lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using FenteDor.LorviLin.Interview;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.JFileEncryption;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteDorLorviLinInterview.Tests
{
    /// <summary>
    /// The interview as the desktop program runs it: the return exported to Export/ of the working
    /// folder, CreateInterview, a timer standing for the user at the wizard. The zip code and EIN
    /// lookups use the SQLite database that .ci/odbc-database sets up under unixODBC.
    /// </summary>
    public class LorviLinInterviewTests : IDisposable
    {
        /// <summary>
        /// Written with dashes; file names and the pass phrase use it with the dashes removed.
        /// </summary>
        const string Tin = "123-45-6789";
        /// <summary>
        /// The GUID in the name keeps each test's folder separate.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "interview-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor changes it, so Dispose can restore it.
        /// </summary>
        readonly string workingFolder = Directory.GetCurrentDirectory();
        readonly List<string> messages = new List<string>();

        public LorviLinInterviewTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Export"));
            // From here on, relative paths such as Export resolve against this folder.
            Directory.SetCurrentDirectory(folder);
            MainForm.DataDir = Path.Combine(folder, "Import");
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(workingFolder);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Runs the interview on the example return; each step runs on its own tick, against the
        /// wizard. Message boxes the steps open are read into messages and closed.
        /// </summary>
        string Interview(params Action<MainForm>[] steps)
        {
            // The export is named I.5. plus the base-32 encoding of the dashless TIN plus .exp;
            // InterviewFile looks for the .int file under the same encoded name.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "return.xml"),
                Path.Combine("Export", "I.5." + MainForm.EncodeTinToBase32(Tin.Replace("-", "")) + ".exp"));
            var queue = new Queue<Action<MainForm>>(steps);
            var user = new Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                var wizard = LorviLinInterview.mainForm;
                // The last visible form other than the wizard is taken as the dialog on top.
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != wizard);
                if (dialog != null)
                {
                    // A dialog is recorded as its title plus the text of all its labels, nested
                    // ones included.
                    messages.Add(dialog.Text + ": " + string.Join(" ", All(dialog).OfType<Label>().Select(l => l.Text)));
                    dialog.Close();
                }
                else if (wizard.Visible && queue.Count > 0)
                {
                    // A step runs only while no dialog is open and the wizard is shown;
                    // BeginInvoke posts it to the wizard's thread, so the tick handler returns
                    // before any dialog the step opens.
                    var step = queue.Dequeue();
                    wizard.BeginInvoke(step, wizard);
                }
                else if (wizard.Visible)
                {
                    // Once every step has run the wizard is closed, which lets CreateInterview
                    // return.
                    wizard.Close();
                }
            };
            user.Start();
            // This call returns only after the wizard is gone, and the timer drives the wizard
            // meanwhile; the returned string lists the forms to remove.
            string formsToRemove = new LorviLinInterview().CreateInterview(false, "12345", Tin, "DC,MD");
            user.Stop();
            return formsToRemove;
        }

        /// <summary>
        /// Walks the control tree depth first, listing each control before its children.
        /// </summary>
        static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Matches a control by Name, AccessibleName or AccessibleDescription; First throws if none
        /// matches.
        /// </summary>
        static Control Find(MainForm wizard, string name) =>
            All(wizard).First(c => c.Name == name || c.AccessibleName == name || c.AccessibleDescription == name);

        /// <summary>
        /// Calls a protected On method of Control by reflection, raising the event as user input
        /// would.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        static void Type(MainForm wizard, string name, string text)
        {
            var box = Find(wizard, name);
            box.Text = text;
            // Raising Validating and then Leave runs the checks the wizard applies when the user
            // leaves the box.
            Raise(box, "OnValidating", new System.ComponentModel.CancelEventArgs());
            Raise(box, "OnLeave", EventArgs.Empty);
        }

        static void Finish(MainForm wizard)
        {
            // Jumps straight to the finish panel, then clicks the last visible Finish button in
            // tree order.
            wizard.setActivePanel("FINISH_SCREEN");
            All(wizard).OfType<Button>().Last(b => b.Visible && b.Text == "Finish").PerformClick();
        }

        string InterviewFile()
        {
            string tin = Tin.Replace("-", "");
            byte[] file = File.ReadAllBytes(Path.Combine(MainForm.DataDir, "I.5." + MainForm.EncodeTinToBase32(tin) + ".int"));
            // The pass phrase is derived from the dashless TIN, the Individual package and the
            // current tax year.
            string passPhrase = new JFileEncryptor().GeneratePassphrase(tin, "Individual", TaxYearSettings.Current.Year, "");
            return Encoding.UTF8.GetString(new JFileCipher().Decrypt(passPhrase, file, "1", 1));
        }

        [Fact]
        public void InterviewWritesTheAnswersAndReturnsTheDeletedForms()
        {
            string formsToRemove = Interview(
                wizard => wizard.setActivePanel("TYPES_OF_INCOME_SCREEN"),
                wizard => Type(wizard, "Tax ID Number", "12-3456789"),
                Finish);

            // An empty result means no form is to be removed.
            Assert.Equal("", formsToRemove);
            string lines = InterviewFile();
            Assert.StartsWith("21,1,19,0,0=1200 FIRST ST NW", lines);  // the client's address, from the return
            Assert.Contains("47,1,43,0,0=52000.00", lines);          // the exported W-2
            Assert.Contains("47,1,37,0,0=ACME WIDGETS INC", lines);  // its employer, from the EIN lookup
            Assert.Contains("10,1,2,0,0=120.50", lines);             // the exported interest
        }

        [Fact]
        public void EachIncomeFormHasItsOwnOccurrenceAndPayer()
        {
            // Static flag shared by every bean, set explicitly because earlier tests may have
            // changed it.
            InterviewVariables.training = false;
            Return("<W2G><Index>A</Index><EntryLINE-1>900.00</EntryLINE-1><EntryLINE-4>90.00</EntryLINE-4><EntryPAYER-ID>98-7654321</EntryPAYER-ID></W2G>"
                + "<STMB1><Index>B</Index><EntryAMOUNT>120.50</EntryAMOUNT><EntryFEDWITH>0</EntryFEDWITH></STMB1>"
                + "<STMB1><Index>C</Index><EntryAMOUNT>80.25</EntryAMOUNT><EntryFEDWITH>0</EntryFEDWITH></STMB1>");
            var jText = new StringBuilder();
            // generateJ appends this bean's lines, which are split on Environment.NewLine so whole
            // lines can be compared.
            new TypesOfIncome().generateJ(jText);
            string[] lines = jText.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains("50,1,16,0,0=CAPITOL BANK", lines);     // the W-2G's payer, on the W-2G
            Assert.DoesNotContain(lines, l => l.StartsWith("47,")); // and no W-2 line
            Assert.Contains("10,1,2,0,0=120.50", lines);
            Assert.Contains("10,2,2,0,0=80.25", lines);            // the second interest statement
        }

        [Fact]
        public void DeletingAnIncomeRowRemovesItsForm()
        {
            string formsToRemove = Interview(
                wizard => wizard.setActivePanel("TYPES_OF_INCOME_SCREEN"),
                wizard => Raise(Find(wizard, "W2"), "OnClick", EventArgs.Empty),
                Finish);

            Assert.Equal("A|", formsToRemove);
            // The pattern includes the preceding newline, so it checks every line after the first,
            // and the first test shows that line is the address.
            Assert.DoesNotContain("\n47,1,43,", InterviewFile()); // no W-2 lines
        }

        [Fact]
        public void ClosingTheWizardWritesNothing()
        {
            Assert.Equal("", Interview());
            // Either the Import folder was never created or it holds no file.
            Assert.False(Directory.Exists(MainForm.DataDir) && Directory.GetFiles(MainForm.DataDir).Any());
        }

        [Fact]
        public void TheZipCodeFillsCityAndStateAndAnUnknownOneIsAsked()
        {
            string city = null, state = null;
            // The city and state are read between the two zip entries, because the second, unknown
            // zip opens a dialog.
            Interview(
                wizard => wizard.setActivePanel("DC"),
                wizard => Type(wizard, "msktxtboxZipCode", "90210"),
                wizard => { city = Find(wizard, "txtbxCity").Text; state = Find(wizard, "msktxtbxState").Text; },
                wizard => Type(wizard, "msktxtboxZipCode", "00000"));

            Assert.Equal("BEVERLY HILLS", city);
            Assert.Equal("CA", state);
            Assert.Contains(messages, m => m.Contains("00000 is not in the zip code list"));
        }

        [Fact]
        public void TheMenuFollowsTheDependentsAnswerAndTheChosenStates()
        {
            List<string> keys = null, afterNo = null, afterStates = null;
            // Each step copies LeftMenu's keys right after its change, because later steps change
            // the menu again.
            Interview(
                wizard => wizard.setActivePanel("DEPENDENTS_SCREEN"),
                wizard => { ((RadioButton)Find(wizard, "rbAnyDependentsYes")).Checked = true; keys = wizard.LeftMenu.Keys.ToList(); },
                wizard => { ((RadioButton)Find(wizard, "rbAnyDependentsNo")).Checked = true; afterNo = wizard.LeftMenu.Keys.ToList(); },
                wizard => wizard.setActivePanel("SELECT_STATES_SCREEN"),
                wizard => { Find(wizard, "cmbFullYear1").Text = "MD"; afterStates = wizard.LeftMenu.Keys.ToList(); });

            Assert.Contains("DEPENDENT_LIST_SCREEN", keys);
            Assert.DoesNotContain("DEPENDENT_LIST_SCREEN", afterNo);
            // The entry just before the last one, which is FINISH_SCREEN.
            Assert.Equal("DC", keys[keys.Count - 2]);                  // the return's full-year state, before Finish
            Assert.Equal(new[] { "MD", "FINISH_SCREEN" }, afterStates.Skip(afterStates.Count - 2));
            Assert.DoesNotContain("DC", afterStates);
        }

        /// <summary>Loads a return, as the export holds it, for the beans built next.</summary>
        static void Return(string forms)
        {
            // Both static fields are replaced, so any bean built afterwards reads only this
            // return.
            InterviewVariables.dataDocument = new XPathDocument(new StringReader("<Return>" + forms + "</Return>"));
            InterviewVariables.nav = InterviewVariables.dataDocument.CreateNavigator();
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("<Entry1STB>ANNA</Entry1STB>", true)]
        public void DependentsAreTheEntriesWithAFirstName(string entries, bool any)
        {
            // A dependent is detected by the presence of a first-name entry; the empty case has
            // none.
            Return("<MainSheet><EntryRES>DC</EntryRES>" + entries + "</MainSheet>");
            Assert.Equal(any, new Dependents().AnyDependents);
        }

        [Fact]
        public void AStateReturnIsReadWithoutItsOptionalForm()
        {
            Return("<AZ140Page1><Entry17-HHY>false</Entry17-HHY><Entry17-MFSY>false</Entry17-MFSY><EntryMFSBOTH>false</EntryMFSBOTH>"
                + "<EntryLINE-31Y>false</EntryLINE-31Y><EntryLINE-31A></EntryLINE-31A><EntryEF-Y>true</EntryEF-Y></AZ140Page1>"
                + "<MI1040Page1><EntrySCHDIST>82010</EntrySCHDIST><EntryFUND-T>false</EntryFUND-T><EntryFUND-S>false</EntryFUND-S>"
                + "<EntryLINE-9BA>0</EntryLINE-9BA><EntryLINE-9BB>0</EntryLINE-9BB><EntryLINE-9BC>0</EntryLINE-9BC><EntryLINE-9CA>0</EntryLINE-9CA></MI1040Page1>");
            Assert.True(new AZLogic().ElectronicallyFiling);      // without the AZ 8453
            Assert.Equal("82010", new MILogic().SchoolDistCode); // without the MI-CR7
        }

        [Fact]
        public void PropertyTaxesOnScheduleAAreWritten()
        {
            Return("<SchA><EntryPRO-5A>1500</EntryPRO-5A></SchA>");
            // Deductions is created by reflection from the bean assembly, using its full type
            // name.
            var deductions = (XMLBean)Activator.CreateInstance(typeof(XMLBean).Assembly.GetType("FenteDor.LorviLin.Interview.Logic.Deductions"));
            var jText = new StringBuilder();
            deductions.generateJ(jText);

            // The whole output must be this one line, with the value 1 rather than the 1500
            // amount, followed by a single newline.
            Assert.Equal("69,1,38,0,0=1" + Environment.NewLine, jText.ToString());
        }

        [Fact]
        public void AnAmountThatIsNoNumberIsReportedAndSetToZero()
        {
            // Starts at -1, so reading zero shows that the value was reset.
            decimal interest = -1;
            Interview(
                wizard => wizard.setActivePanel("STUDENT_LOAN_INTEREST_SCREEN"),
                wizard => Type(wizard, "txtTSLI", "12x"),
                wizard => interest = ((StudentLoanInterest)All(wizard).OfType<TitleInterviewPanel>().Single().Data).StudentLoanInterestTaxpayer);

            Assert.Contains(messages, m => m.StartsWith("Error"));
            Assert.Equal(0, interest);
        }

        [Theory]
        [InlineData("123456789", true)]
        [InlineData("ITIN12345", true)]
        [InlineData("123-45-6789", false)]  // dashes: not nine characters
        [InlineData("123006789", false)]    // 00 in the middle group
        [InlineData("777777777", false)]    // all one digit
        [InlineData("12345678a", false)]
        public void SsnRules(string ssn, bool valid)
        {
            Assert.Equal(valid, TWIValidate.isValidSSN(ssn));
        }

        [Fact]
        public void NumberAndCurrencyRules()
        {
            Assert.True(TWIValidate.isValidNumber("1200.50"));
            Assert.False(TWIValidate.isValidNumber(""));
            Assert.False(TWIValidate.isValidNumber("12x"));
            var context = new ValidationContext();
            // Loads the currency field's rules into the context; isInputValid and
            // isCharacterAllowable then check text and characters against them.
            TWIValidate.setUpValidationContext(Feature.ftCurrency, context);
            Assert.True(TWIValidate.isInputValid(".5", context));
            Assert.False(TWIValidate.isInputValid("1.2.3", context));
            Assert.False(TWIValidate.isCharacterAllowable('x', context.validCharacters));
        }

        [Theory]
        [InlineData(Feature.ftZip, "20002-1234", true)]
        [InlineData(Feature.ftZip, "     -", true)]       // the blank mask
        [InlineData(Feature.ftZip, "200021", false)]      // six digits
        [InlineData(Feature.ftZip, "20002-12", false)]
        [InlineData(Feature.ftPhoneNumber, "   -   -", true)]
        [InlineData(Feature.ftPhoneNumber, "1202-555-0100", false)]
        [InlineData(Feature.ftSSN, "9123-45-6789", false)]
        public void TheWholeTextMustHaveTheFieldsForm(Feature feature, string text, bool valid)
        {
            // The whole text must fit the field's pattern, so extra leading characters fail just
            // as missing ones do.
            var context = new ValidationContext();
            TWIValidate.setUpValidationContext(feature, context);
            Assert.Equal(valid, TWIValidate.isInputValid(text, context));
        }

        [Fact]
        public void ZipCodeLookupTakesTheZipAsAParameter()
        {
            ZipCodeInfo missing = new ZipCodeLookup(new ZipCodeDataProvider()).Lookup("2'001");   // the quote is no SQL
            Assert.False(missing.Found);
            Assert.Equal("", missing.City);
        }

        [Fact]
        public void ZipCodeRecordsAreUpdatedAndNotAddedTwice()
        {
            var provider = new ZipCodeDataProvider();
            // Inserting a zip that already exists fails, updating an existing zip succeeds, and
            // updating an unknown zip fails.
            Assert.False(provider.InsertZipcodeRecord(new ZipCodeInfo { Zip = "20001", City = "WASHINGTON", State = "DC" }));
            Assert.True(provider.UpdateZipcodeRecord(new ZipCodeInfo { Zip = "20002", City = "WASHINGTON", State = "DC" }));
            Assert.False(provider.UpdateZipcodeRecord(new ZipCodeInfo { Zip = "00001", City = "NOWHERE", State = "DC" }));
        }

        [Fact]
        public void EinLookupReadsTheEmployer()
        {
            InterviewVariables.training = false;
            // The EIN is passed as nine digits without a dash.
            EINData employer = new EINDataLookup(new EINDataProvider()).Lookup("987654321");
            Assert.True(employer.Found);
            Assert.Equal("CAPITOL BANK", employer.EmployerName);
            Assert.Equal("PAYROLL DEPT", employer.CareOfAddress);
            Assert.False(new EINDataProvider().Lookup("000000000").Found);
        }
    }
}
