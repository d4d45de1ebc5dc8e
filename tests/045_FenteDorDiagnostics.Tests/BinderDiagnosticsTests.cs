/*
 * Tests the binder diagnostics on binders built in memory. One is an individual binder with a
 * federal and a California return; the other is a non-MeF C corporation binder with federal, New
 * York and California returns. Each test changes flags on the binder or its returns and calls one
 * Diagnose entry point. It then checks the binder status, each return's e-file target or pattern
 * form, and the messages, flattened as "Type: Message". The static constructor writes the
 * exclusion and warning message files before any test runs. One test runs in a second application
 * domain whose configuration names another database folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FenteDor.Diagnostics.Core;
using FenteDor.Diagnostics.Tax;
using FenteDor.Diagnostics.Tax.SSNDiagnostics;
using Sollavo.Taxes.ElectronicFiling;
using Xunit;

namespace FenteDor.Diagnostics.Tests
{
    public class BinderDiagnosticsTests
    {
        static BinderDiagnosticsTests()
        {
            // Exclusion numbers 1, 2 and 3 map to these texts in order, as the tests show. Number
            // 2 starts with a form-entry prefix, which becomes a link to form F1, entry L5, and is
            // dropped from the text. Number 3 is only such a prefix, so it is shown whole.
            MessageFiles.Write("USXCLUDE.HLP", "Filing status missing.", "1, 5 SSN missing.", "1, 7");
            // Warning number 1 maps to this single text.
            MessageFiles.Write("USWARN.HLP", "PTIN missing.");
        }

        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own diagnostics
        /// object.
        /// </summary>
        readonly IBinderDiagnostics _diagnostics = new LorviLinBinderDiagnostics();

        /// <summary>What the SSN checks of an individual binder say where no SSN database is installed.</summary>
        const string NoSSNDatabase = "SSNWarning: SSN diagnostics are not available: the SSN database was not found.";

        /// <summary>An SSN of area 400 (Kentucky) whose group 12 SSNData.dat has issued in 1957.</summary>
        static Person Primary() { return new Person(PersonRole.Primary, "400-12-3456", "1950-03-14"); }

        /// <summary>
        /// Tests index Returns by position, with 0 the federal return and 1 California, so the
        /// order of the Add calls matters.
        /// </summary>
        static Binder Individual()
        {
            return new Binder().Add(new Return("US", "Federal")).Add(new Return("CA", "California"));
        }

        /// <summary>C corporation binder filed outside MeF: NY goes with the federal return, CA stands alone.</summary>
        static Binder Corporation()
        {
            // This differs from Individual in package name, MeF being off and the extra NY return.
            // The SSN test relies on this binder not getting the individual SSN checks.
            var binder = new Binder { PackageName = "CCorp", IsMefEnabled = false };
            return binder.Add(new Return("US", "Federal")).Add(new Return("NY", "New York")).Add(new Return("CA", "California"));
        }

        /// <summary>
        /// Flattens the results into strings such as "Error: Filing status missing.", so a test can
        /// compare whole lists in order.
        /// </summary>
        static string[] Messages(ITaxBinderDiagnosticContext result)
        {
            return result.Results2.Select(m => m.Type + ": " + m.Message).ToArray();
        }

        [Fact]
        public void DiagnoseMarksACleanMefBinderForEFile()
        {
            // With nothing changed the binder e-files. The state return targets state-only MeF
            // with its own pattern form name and yields no messages.
            var result = _diagnostics.Diagnose(Individual());

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileAgencyTarget.StateMefOnly, result["CA"].EFileAgencyTarget);
            Assert.Equal("0CAEFILE", result["CA"].PatternFormName);
            Assert.Empty(Messages(result));
        }

        [Fact]
        public void AFederalReturnAloneIsEFiledUnderMef()
        {
            // A federal return on its own gets FampMef and the plain 0EFILE pattern form, unlike
            // the state return in the previous test.
            var result = _diagnostics.Diagnose(new Binder().Add(new Return("US", "Federal")));

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileAgencyTarget.FampMef, result["US"].EFileAgencyTarget);
            Assert.Equal("0EFILE", result["US"].PatternFormName);
        }

        [Fact]
        public void OnlyAnIndividualBinderGetsTheSSNChecks()
        {
            var individual = Individual();
            individual.People.Add(Primary());
            var corporation = Corporation();
            corporation.People.Add(Primary());

            // Both binders get the same primary person, so the SSNInformation messages depend only
            // on the kind of binder.
            Assert.Contains(_diagnostics.Diagnose(individual).Results2, m => m.Type == MessageType.SSNInformation);
            Assert.DoesNotContain(_diagnostics.Diagnose(corporation).Results2, m => m.Type == MessageType.SSNInformation);
        }

        [Fact]
        public void AnSSNIsFlaggedWhenItsAreaOrGroupWasNeverIssuedOrItWasIssuedBeforeTheBirth()
        {
            var binder = Individual();
            binder.People.Add(Primary());
            // The four people cover each outcome. The primary was issued in 1957, after a 1950
            // birth, so there is no warning. The spouse's group has no issuance period. The first
            // dependent was issued in 1956, before a 1990 birth. The last has no known state, so
            // both the year and the period are missing.
            binder.People.Add(new Person(PersonRole.Spouse, "545-99-1234", "1952-07-01"));
            binder.People.Add(new Person(PersonRole.Dependent, "545-10-0001", "1990-05-20"));
            binder.People.Add(new Person(PersonRole.Dependent, "900-10-1000", "2000-01-01"));

            var result = _diagnostics.Diagnose(binder);

            // SSN warnings do not stop e-filing.
            Assert.Equal(BinderStatus.EFile, result.Status);
            // Every person yields an ISSNInformation link, in the order they were added, shown as
            // SSN, state, first issuance year and last issuance year.
            Assert.Equal(new[] { "400-12-3456 Kentucky 1957-1957", "545-99-1234 California 2006-0", "545-10-0001 California 1956-1956", "900-10-1000 !UNKNOWN STATE! 0-0" },
                result.Results2.Select(m => m.Link).OfType<ISSNInformation>().Select(i => i.SSN + " " + i.StateIssued + " " + i.YearIssuedStart + "-" + i.YearIssuedEnd));
            Assert.Equal(new[] {
                "SSNWarning: SSN 545-99-1234: no issuance period could be determined.",
                "SSNWarning: The SSN was issued in 1956; SSN 545-10-0001 was issued before the year of birth 1990.",
                "SSNWarning: SSN 900-10-1000: the issuance year could not be determined.",
                "SSNWarning: SSN 900-10-1000: no issuance period could be determined." },
                Messages(result).Where(m => m.StartsWith("SSNWarning")));
        }

        [Fact]
        public void WithoutTheSSNDatabaseTheSSNChecksSayTheyAreNotAvailable()
        {
            // The database is read once a process domain, so a domain whose settings name a folder without it.
            string config = Path.GetTempFileName();
            // Writes a temporary configuration file whose appSettings set "SSNDatabase Path" to a
            // folder that holds no database.
            new XElement("configuration", new XElement("appSettings",
                new XElement("add", new XAttribute("key", "SSNDatabase Path"), new XAttribute("value", "NoSSNDatabase")))).Save(config);
            // The new domain uses the test's base directory, so it loads the same assemblies, but
            // reads the temporary configuration.
            var domain = AppDomain.CreateDomain("NoSSNDatabase", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // DoCallBack takes a static method with no arguments. The messages come back
                // through the domain's data slot as a string array.
                domain.DoCallBack(DiagnoseAnIndividualBinder);
                Assert.Equal(new[] { NoSSNDatabase }, (string[])domain.GetData("messages"));
            }
            finally
            {
                // The domain is unloaded and the temporary file deleted even when an assertion
                // fails.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        static void DiagnoseAnIndividualBinder()
        {
            var binder = Individual();
            binder.People.Add(Primary());
            // Runs inside the new domain, so this diagnostics instance reads that domain's
            // settings.
            AppDomain.CurrentDomain.SetData("messages", Messages(new LorviLinBinderDiagnostics().Diagnose(binder)));
        }

        [Fact]
        public void DiagnoseIRSSelectsTheStatesFiledWithTheFederalReturn()
        {
            // The IRS pass selects only the state filed with the federal return, NY.
            // DiagnoseStandalone below selects the opposite set, CA.
            var result = _diagnostics.DiagnoseIRS(Corporation());

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileAgencyTarget.Famp, result["NY"].EFileAgencyTarget);
            Assert.Equal(EFileAgencyTarget.None, result["CA"].EFileAgencyTarget);
        }

        [Fact]
        public void DiagnoseStandaloneSelectsTheStandAloneStates()
        {
            var result = _diagnostics.DiagnoseStandalone(Corporation());

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileAgencyTarget.None, result["NY"].EFileAgencyTarget);
            Assert.Equal(EFileAgencyTarget.Famp, result["CA"].EFileAgencyTarget);
        }

        [Fact]
        public void DiagnoseExtensionReportsAnAcceptedExtensionAndSelectsTheOthers()
        {
            var binder = Individual();
            // Every return is marked as an extension, but only the federal one is an accepted
            // 4868. That return is reported as an error and marked ExtensionAccepted. The binder
            // still e-files, and CA is still selected for state-only MeF.
            binder.Returns.ForEach(r => r.IsExtension = true);
            binder.Returns[0].ExtensionType = ExtensionType.Individual4868;
            binder.Returns[0].IsExtensionAccepted = true;

            var result = _diagnostics.DiagnoseExtension(binder);

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileStatus.ExtensionAccepted, result["US"].EFileStatus);
            Assert.Equal(EFileAgencyTarget.StateMefOnly, result["CA"].EFileAgencyTarget);
            Assert.Equal(new[] { "Error: The Federal extension has already been accepted." }, Messages(result));
        }

        [Fact]
        public void AnInvalidRegistrationStopsTheDiagnosis()
        {
            var binder = Individual();
            binder.IsRegistrationValid = false;
            // The exclusion shows that the registration check ends the diagnosis. Only the
            // registration error appears, the status is Unregistered, and no return is targeted.
            binder.Returns[0].Exclusions.Add(1);

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(BinderStatus.Unregistered, result.Status);
            Assert.Equal(EFileAgencyTarget.None, result["CA"].EFileAgencyTarget);
            Assert.Equal(new[] { "Error: The EFIN 123456 is not registered for electronic filing; the binder cannot be e-filed." }, Messages(result));
        }

        [Theory]
        [InlineData(false, BinderStatus.EFileReject, 1)]
        [InlineData(true, BinderStatus.EFile, 1)]
        public void AnUnauthorizedEFileIsRejectedOutsideDevMode(bool devMode, BinderStatus status, int messages)
        {
            // In dev mode the binder e-files despite the missing authorization, but the message is
            // reported once either way.
            var binder = Individual();
            binder.IsAuthorizationValid = false;
            binder.IsDevModeEnabled = devMode;

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(status, result.Status);
            Assert.Equal(messages, result.Results2.Count(m => m.Message.StartsWith("Electronic filing is not authorized")));
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 2)]
        public void AReturnWhoseEFileIsNotApprovedIsDroppedOutsideDevMode(bool devMode, int returns)
        {
            var binder = Individual();
            binder.IsDevModeEnabled = devMode;
            // Outside dev mode the unapproved California return is dropped, leaving 1 of 2
            // returns; in dev mode both stay. The error appears in both cases.
            binder.Returns[1].Approval = EfileApproval.NotApproved;

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(returns, result.ReturnCount);
            Assert.Contains("Error: Electronic filing is not enabled for the California return.", Messages(result));
        }

        [Fact]
        public void LegacyEFileOfAnIndividualReturnIsDisallowedAfterTheCutOff()
        {
            var binder = Individual();
            // Turning MeF off for the binder and the CA return forces legacy filing. That is
            // refused for an individual return, so the status is Error and CA gets no target.
            binder.IsMefEnabled = false;
            binder.Returns[1].IsMefEligible = false;

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(BinderStatus.Error, result.Status);
            Assert.Equal(EFileAgencyTarget.None, result["CA"].EFileAgencyTarget);
            Assert.Contains("Error: The CA return is not MeF eligible; legacy e-filing is no longer allowed.", Messages(result));
        }

        [Fact]
        public void AReturnKindTheStateCapabilitiesDoNotKnowIsNotEFiled()
        {
            var binder = Individual();
            binder.IsMefEnabled = false;
            binder.Returns[1].IsMefEligible = false;
            // This is the same legacy setup, but with a return kind the capabilities do not list.
            // CA is skipped without any message, and the federal return falls back to legacy
            // federal filing.
            binder.Returns[1].AgencyReturnKind = "Unknown";

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(EFileAgencyTarget.FederalLegacy, result["US"].EFileAgencyTarget);
            Assert.Equal(EFileAgencyTarget.None, result["CA"].EFileAgencyTarget);
            Assert.Empty(Messages(result));
        }

        [Theory]
        [InlineData(true, true, false, BinderStatus.Error, new[] { "Error: Filing status missing.", "Error: SSN missing.", "Warning: PTIN missing." })]
        [InlineData(true, false, false, BinderStatus.Error, new[] { "Error: Filing status missing.", "Error: SSN missing." })]
        [InlineData(false, true, false, BinderStatus.EFile, new[] { "Warning: PTIN missing." })]
        [InlineData(true, true, true, BinderStatus.EFile, new[] { "Error: Filing status missing.", "Error: SSN missing.", "Warning: PTIN missing." })]
        public void ActiveExclusionsAreErrorsAndActiveWarningsAreWarnings(bool exclusions, bool warnings, bool devMode, BinderStatus status, string[] messages)
        {
            // The cases are as follows. With both lists active and dev mode off, the result is
            // Error with both kinds of message. Inactive warnings drop the warning. Inactive
            // exclusions leave only the warning and the binder e-files. Dev mode keeps every
            // message but still e-files.
            var binder = Individual();
            binder.IsDevModeEnabled = devMode;
            binder.Returns[0].ExclusionsActive = exclusions;
            binder.Returns[0].WarningsActive = warnings;
            // These exclusion and warning numbers map to the texts the static constructor wrote.
            // The expected lists show exclusions reported before warnings.
            binder.Returns[0].Exclusions.AddRange(new[] { 1, 2 });
            binder.Returns[0].Warnings.Add(1);

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(status, result.Status);
            Assert.Equal(messages, Messages(result));
        }

        [Fact]
        public void AnExclusionNamingAFormEntryLinksToThatEntry()
        {
            var binder = Individual();
            binder.Returns[0].Exclusions.Add(2);

            // The first result is this exclusion, the only one. Its prefix turns its link into an
            // IEntryLink into the federal module.
            var link = (IEntryLink)_diagnostics.Diagnose(binder).Results2.First().Link;

            Assert.Equal("US", link.ModuleName);
            Assert.Equal("F1", link.Form.Name);
            Assert.Equal("L5", link.Entry.Name);
            Assert.Equal("US.L5", link.Entry.ElementReference);
        }

        [Fact]
        public void AnExclusionNamingAFormEntryWithNoTextIsShownWhole()
        {
            var binder = Individual();
            binder.Returns[0].Exclusions.Add(3);

            // Number 3 has a prefix and no text, so the message keeps the text as written.
            Assert.Equal(new[] { "Error: 1, 7" }, Messages(_diagnostics.Diagnose(binder)));
        }

        [Theory]
        [InlineData(false, BinderStatus.EFile, MessageType.EstimatedEntry)]
        [InlineData(true, BinderStatus.Error, MessageType.EstimatedEntryError)]
        public void EstimatedEntriesBlockEFileOnlyWhenShownAsErrors(bool asErrors, BinderStatus status, MessageType type)
        {
            var binder = Individual();
            binder.DisplayEstimatedEntriesAsErrors = asErrors;
            // An estimated entry is always reported, with a link to L12. Only when it is shown as
            // an error does it take the error type and block e-filing.
            binder.Returns[1].Estimated.Add("L12");

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(status, result.Status);
            Assert.Contains(result.Results2, m => m.Type == type && ((IEntryLink)m.Link).Entry.Name == "L12");
        }

        [Fact]
        public void ARestrictedEntryIsAnError()
        {
            var binder = Individual();
            // A restricted entry on the CA return makes the binder Error, with a fixed message and
            // a link flagged IsRestricted.
            binder.Returns[1].Restricted.Add("COUNTY");

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(BinderStatus.Error, result.Status);
            var message = result.Results2.First();
            Assert.Equal("This entry may not be filled in for an electronically filed return.", message.Message);
            Assert.True(((IEntryLink)message.Link).IsRestricted);
        }
    }
}
