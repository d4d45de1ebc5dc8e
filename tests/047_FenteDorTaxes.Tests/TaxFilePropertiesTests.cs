/*
 * Checks how tax file names are classified. TaxFileProperties.Parse maps a name to a file type, a
 * package and, for e-files, an agency. Package.Parse finds a package by short name, package name,
 * name or number, and gives None when nothing matches.
 */
using Xunit;

namespace FenteDor.Taxes.Tests
{
    public class TaxFilePropertiesTests
    {
        [Fact]
        public void ParseResolvesFileTypePackageAndAgencyFromTheConfiguredRules()
        {
            // The rules give Efile, the Individual package and agency 57 for this name, so the
            // 00057 part comes out without its leading zeros.
            var properties = TaxFileProperties.Parse("2026_Ind_00057_EF1040S_RSP.0001.DAT");

            Assert.Equal(FileType.Efile, properties.FileType);
            Assert.Same(Package.Individual, properties.Package);
            Assert.True(properties.IsEfile);
            Assert.Equal("57", properties.Agency);
        }

        [Theory]
        // the first matching rule wins, names match ignoring case
        [InlineData("2026_cc_ef1040s_rsp.0001.txt", FileType.Efile, "CCorp", "40")]
        [InlineData("2026_CC_EFOTHER.0001.DAT", FileType.ExtensionEfile, "CCorp", "")]
        // an unknown package name in the rules, and no matching rule, give None; only e-files have an agency
        [InlineData("2026_Gift_EPACKAGE.0001.DAT", FileType.PendingEfile, "None", "")]
        [InlineData("NOTES.DOC", FileType.None, "None", "")]
        public void ParseTakesTheFirstMatchingRule(string filename, FileType fileType, string package, string agency)
        {
            var properties = TaxFileProperties.Parse(filename);

            Assert.Equal(fileType, properties.FileType);
            Assert.Equal(package, properties.Package.Name);
            Assert.Equal(agency, properties.Agency);
        }

        [Fact]
        public void PackageParseFindsNamesIgnoringCaseAndGivesNoneForUnknownOnes()
        {
            Assert.Same(Package.Ccorp, Package.Parse("cc", Package.NameLookupBy.ShortName));
            Assert.Same(Package.ExemptOrganization, Package.Parse("exemptorganization", Package.NameLookupBy.PackageName));
            Assert.Same(Package.None, Package.Parse("Nothing", Package.NameLookupBy.Name));
            // An unknown number gives Package.None, just as an unknown name does.
            Assert.Same(Package.None, Package.Parse(99));
        }
    }
}
