using System.Linq;
using FenteDor.Diagnostics.Core;
using FenteDor.Diagnostics.Tax;
using Sollavo.Taxes.ElectronicFiling;
using Xunit;

namespace FenteDor.Diagnostics.Tests
{
    public class BinderDiagnosticsTests
    {
        static BinderDiagnosticsTests()
        {
            MessageFiles.Write("USXCLUDE.HLP", "Filing status missing.", "1, 5 SSN missing.");
            MessageFiles.Write("USWARN.HLP", "PTIN missing.");
        }

        readonly IBinderDiagnostics _diagnostics = new LorviLinBinderDiagnostics();

        /// <summary>What the SSN checks of an individual binder say where no SSN database is installed.</summary>
        const string NoSSNDatabase = "SSNWarning: SSN diagnostics are not available: the SSN database was not found.";

        static Binder Individual()
        {
            return new Binder().Add(new Return("US", "Federal")).Add(new Return("CA", "California"));
        }

        /// <summary>C corporation binder filed outside MeF: NY goes with the federal return, CA stands alone.</summary>
        static Binder Corporation()
        {
            var binder = new Binder { PackageName = "CCorp", IsMefEnabled = false };
            return binder.Add(new Return("US", "Federal")).Add(new Return("NY", "New York")).Add(new Return("CA", "California"));
        }

        static string[] Messages(ITaxBinderDiagnosticContext result)
        {
            return result.Results2.Select(m => m.Type + ": " + m.Message).ToArray();
        }

        [Fact]
        public void DiagnoseMarksACleanMefBinderForEFile()
        {
            var result = _diagnostics.Diagnose(Individual());

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileAgencyTarget.StateMefOnly, result["CA"].EFileAgencyTarget);
            Assert.Equal("0CAEFILE", result["CA"].PatternFormName);
            Assert.Equal(new[] { NoSSNDatabase }, Messages(result));
        }

        [Fact]
        public void AFederalReturnAloneIsEFiledUnderMef()
        {
            var result = _diagnostics.Diagnose(new Binder().Add(new Return("US", "Federal")));

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileAgencyTarget.FampMef, result["US"].EFileAgencyTarget);
            Assert.Equal("0EFILE", result["US"].PatternFormName);
        }

        [Fact]
        public void OnlyAnIndividualBinderGetsTheSSNChecks()
        {
            Assert.Contains(NoSSNDatabase, Messages(_diagnostics.Diagnose(Individual())));
            Assert.DoesNotContain(NoSSNDatabase, Messages(_diagnostics.Diagnose(Corporation())));
        }

        [Fact]
        public void DiagnoseIRSSelectsTheStatesFiledWithTheFederalReturn()
        {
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
            binder.Returns.ForEach(r => r.IsExtension = true);
            binder.Returns[0].ExtensionType = ExtensionType.Individual4868;
            binder.Returns[0].IsExtensionAccepted = true;

            var result = _diagnostics.DiagnoseExtension(binder);

            Assert.Equal(BinderStatus.EFile, result.Status);
            Assert.Equal(EFileStatus.ExtensionAccepted, result["US"].EFileStatus);
            Assert.Equal(EFileAgencyTarget.StateMefOnly, result["CA"].EFileAgencyTarget);
            Assert.Equal(new[] { "Error: The Federal extension has already been accepted.", NoSSNDatabase }, Messages(result));
        }

        [Fact]
        public void AnInvalidRegistrationStopsTheDiagnosis()
        {
            var binder = Individual();
            binder.IsRegistrationValid = false;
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
            binder.Returns[1].Approval = EfileApproval.NotApproved;

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(returns, result.ReturnCount);
            Assert.Contains("Error: Electronic filing is not enabled for the California return.", Messages(result));
        }

        [Fact]
        public void LegacyEFileOfAnIndividualReturnIsDisallowedAfterTheCutOff()
        {
            var binder = Individual();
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
            binder.Returns[1].AgencyReturnKind = "Unknown";

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(EFileAgencyTarget.FederalLegacy, result["US"].EFileAgencyTarget);
            Assert.Equal(EFileAgencyTarget.None, result["CA"].EFileAgencyTarget);
            Assert.Equal(new[] { NoSSNDatabase }, Messages(result));
        }

        [Theory]
        [InlineData(true, true, false, BinderStatus.Error, new[] { "Error: Filing status missing.", "Error: SSN missing.", "Warning: PTIN missing.", NoSSNDatabase })]
        [InlineData(true, false, false, BinderStatus.Error, new[] { "Error: Filing status missing.", "Error: SSN missing.", NoSSNDatabase })]
        [InlineData(false, true, false, BinderStatus.EFile, new[] { "Warning: PTIN missing.", NoSSNDatabase })]
        [InlineData(true, true, true, BinderStatus.EFile, new[] { "Error: Filing status missing.", "Error: SSN missing.", "Warning: PTIN missing.", NoSSNDatabase })]
        public void ActiveExclusionsAreErrorsAndActiveWarningsAreWarnings(bool exclusions, bool warnings, bool devMode, BinderStatus status, string[] messages)
        {
            var binder = Individual();
            binder.IsDevModeEnabled = devMode;
            binder.Returns[0].ExclusionsActive = exclusions;
            binder.Returns[0].WarningsActive = warnings;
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

            var link = (IEntryLink)_diagnostics.Diagnose(binder).Results2.First().Link;

            Assert.Equal("US", link.ModuleName);
            Assert.Equal("F1", link.Form.Name);
            Assert.Equal("L5", link.Entry.Name);
            Assert.Equal("US.L5", link.Entry.ElementReference);
        }

        [Theory]
        [InlineData(false, BinderStatus.EFile, MessageType.EstimatedEntry)]
        [InlineData(true, BinderStatus.Error, MessageType.EstimatedEntryError)]
        public void EstimatedEntriesBlockEFileOnlyWhenShownAsErrors(bool asErrors, BinderStatus status, MessageType type)
        {
            var binder = Individual();
            binder.DisplayEstimatedEntriesAsErrors = asErrors;
            binder.Returns[1].Estimated.Add("L12");

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(status, result.Status);
            Assert.Contains(result.Results2, m => m.Type == type && ((IEntryLink)m.Link).Entry.Name == "L12");
        }

        [Fact]
        public void ARestrictedEntryIsAnError()
        {
            var binder = Individual();
            binder.Returns[1].Restricted.Add("COUNTY");

            var result = _diagnostics.Diagnose(binder);

            Assert.Equal(BinderStatus.Error, result.Status);
            var message = result.Results2.First();
            Assert.Equal("This entry may not be filled in for an electronically filed return.", message.Message);
            Assert.True(((IEntryLink)message.Link).IsRestricted);
        }
    }
}
