/*
 * Packages returns through the packager layer and reads the zips back. Either the factory or
 * SubmissionPackageHelper picks a package host by agency, a selector and package type. The Package
 * helper adds a manifest and an efile, and each test checks the manifest's root name and fields.
 * The constructor moves the working folder to the test assembly's folder before every test,
 * because plug-ins and transforms are looked for there. The working folder is shared by the whole
 * process, so each test relies on that reset, including after the test that moves it elsewhere.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Xsl;
using Sollavo.Taxes.ElectronicFiling.Proxy;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;
using Xunit;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Tests
{
    /// <summary>
    /// Packages built as the desktop program builds them: the factory picks the packager (a
    /// plug-in from Control/MeF/Packager/Plugins beside the packager, else a default).
    /// </summary>
    public class SubmissionPackagerTests
    {
        private static readonly XNamespace Irs = "http://www.irs.gov/efile";
        private static readonly XNamespace Ftb = "http://www.ftb.ca.gov/efile";

        public SubmissionPackagerTests()
        {
            // The program's install folder, which holds Control/MeF/Packager.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// AddStateChoiceItemElements runs after the initializer, so it reads the agency,
        /// submission type and category set above.
        /// </summary>
        private static TwEfile Efile(string agencyId, GovernmentCodeType governmentCode, string stateSubmissionType, SubmissionCategoryType category)
        {
            var efile = new TwEfile
            {
                AgencyId = agencyId, SubmissionId = "12345620243500000001", IRSSubmissionId = "12345620243500000000", Efin = "123456",
                TaxYear = "2024", Tin = "123456789", GovernmentCode = governmentCode, FederalSubmissionType = IRSSubmissionManifestFederalSubmissionType.Item1040,
                StateSubmissionType = stateSubmissionType, SubmissionCategory = category, PrimarySSN = "123456789", PrimaryNameControl = "SAMP", NameControl = "SAMP",
                Data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Return xmlns=\"http://www.irs.gov/efile\"><ReturnHeader/></Return>")
            };
            efile.AddStateChoiceItemElements();
            return efile;
        }

        /// <summary>
        /// The manifest is added first, then the efile; ToByteArray gives the finished zip, which
        /// is read back from memory.
        /// </summary>
        private static ZipArchiveExtractor Package(ISubmissionPackageHost package, TwEfile efile)
        {
            package.AddManifest(SubmissionPackagePaths.ManifestRootPath, efile);
            package.AddEfile(SubmissionPackagePaths.EfileRootPath, efile);
            return new ZipArchiveExtractor(new MemoryStream(package.ToByteArray()));
        }

        private static XElement Manifest(ZipArchiveExtractor zip)
        {
            return XDocument.Load(zip.GetFileStream("manifest/manifest.xml")).Root;
        }

        [Fact]
        public void FederalReturnIsPackagedByTheDefaultWithTheIrsManifest()
        {
            // US with fed and Individual has no plug-in, so the default packager is used.
            var package = new SubmissionPackagerCorePackageFactory().GetSubmissionPackage("US", "fed", "Individual");
            var zip = Package(package, Efile("US", GovernmentCodeType.IRS, null, SubmissionCategoryType.IND));

            // SubmissionPackageTypeKey names the assembly that does the packaging.
            Assert.Equal("Default.Submission.dll", package.SubmissionPackageTypeKey);
            // Only the two added entries appear: the manifest, and the return named by
            // SubmissionId.
            Assert.Equal(new[] { "manifest/manifest.xml", "xml/12345620243500000001.xml" }, zip.ArchiveEntryFileNames);
            var manifest = Manifest(zip);
            Assert.Equal(Irs + "IRSSubmissionManifest", manifest.Name);
            Assert.Equal("1040", (string)manifest.Element(Irs + "FederalSubmissionType"));
            // The IRS manifest takes TIN from the efile.
            Assert.Equal("123456789", (string)manifest.Element(Irs + "TIN"));
        }

        [Fact]
        public void StateWithoutPluginFallsBackToTheStatePackage()
        {
            // The static helper is another way to get a package host; NY has no plug-in, so a
            // StateSubmissionPackage is used.
            var package = SubmissionPackageHelper.GetSubmissionPackage("NY", "state", "Individual");
            var zip = Package(package, Efile("NY", GovernmentCodeType.NYST, "IT201", SubmissionCategoryType.IND));

            Assert.IsType<StateSubmissionPackage>(package.SubmissionPackage);
            var manifest = Manifest(zip);
            Assert.Equal(Irs + "StateSubmissionManifest", manifest.Name);
            Assert.Equal("IT201", (string)manifest.Element(Irs + "SubmissionType"));
            // The state manifest is in the IRS namespace. It takes SubmissionType from
            // StateSubmissionType and PrimarySSN from the efile.
            Assert.Equal("123456789", (string)manifest.Element(Irs + "PrimarySSN"));
        }

        [Theory]
        [InlineData("CCorp", "CA.Business.Default.Submission.dll", "100S", SubmissionCategoryType.CORP, "CORP")]
        [InlineData("Individual", "CA.Individual.Default.Submission.dll", "540NR", SubmissionCategoryType.IND, "IND")]
        public void CaliforniaReturnIsPackagedByItsPlugin(string packageType, string plugin, string returnType, SubmissionCategoryType category, string manifestCategory)
        {
            // With CA and Default, the package type picks the plug-in: CCorp loads the business
            // assembly, and Individual loads the individual one.
            var package = new SubmissionPackagerCorePackageFactory().GetSubmissionPackage("CA", "Default", packageType);
            var zip = Package(package, Efile("CA", GovernmentCodeType.CAST, returnType, category));

            Assert.Equal(plugin, package.SubmissionPackageTypeKey);
            // Checks that the packaging object's type really comes from the plug-in file, not only
            // its key.
            Assert.Equal(plugin, Path.GetFileName(package.SubmissionPackage.GetType().Assembly.Location));
            var manifest = Manifest(zip);
            Assert.Equal(Ftb + "CA-SubmissionManifest", manifest.Name);
            // GovernmentCode, SubmissionType and SubmissionCategory come from the efile, and the
            // category enum is written by its name, such as CORP.
            Assert.Equal("CAST", (string)manifest.Element(Ftb + "GovernmentCode"));
            Assert.Equal(returnType, (string)manifest.Element(Ftb + "SubmissionType"));
            Assert.Equal(manifestCategory, (string)manifest.Element(Ftb + "SubmissionCategory"));
        }

        [Fact]
        public void PluginsAndTheFederalTransformAreFoundFromAnotherWorkingFolder()
        {
            // Moves the working folder away from the install folder; plug-ins and the federal
            // transform must still be found. The next test's constructor moves it back.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            var plugin = new SubmissionPackagerCorePackageFactory().GetSubmissionPackage("CA", "Default", "CCorp");
            var zip = Package(new SubmissionPackagerCorePackageFactory().GetSubmissionPackage("US", "fed", "Individual"), Efile("US", GovernmentCodeType.IRS, null, SubmissionCategoryType.IND));

            Assert.Equal("CA.Business.Default.Submission.dll", plugin.SubmissionPackageTypeKey);
            Assert.Equal(Irs + "IRSSubmissionManifest", Manifest(zip).Name);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CaliforniaBusinessReturnIsPackagedWithTheTransformsOfItsFolder(bool compiled)
        {
            // A new folder holding only the two transforms this test writes.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (var kind in new[] { "Manifest", "Efile" })
            {
                // Each stylesheet copies its input unchanged, except for a transform attribute on
                // the root naming its kind, so the output shows which transform ran.
                File.WriteAllText(Path.Combine(folder, "CA.Business.Default.Submission." + kind + ".xslt"),
                    "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">"
                    + "<xsl:template match=\"@*|node()\"><xsl:copy><xsl:apply-templates select=\"@*|node()\"/></xsl:copy></xsl:template>"
                    + "<xsl:template match=\"/*\"><xsl:copy><xsl:attribute name=\"transform\">" + kind + "</xsl:attribute><xsl:apply-templates select=\"@*|node()\"/></xsl:copy></xsl:template>"
                    + "</xsl:stylesheet>");
            }
            // The helper looks in this folder. CCorp resolves to the Business file names written
            // above, while Individual has no file here, so its manifest transform is reported
            // missing.
            IXmlTransformerHelper transforms = new XmlTransformerHelper(folder);
            var package = new SubmissionPackagerCorePackageFactory().GetSubmissionPackage("CA", "Default", "CCorp");
            ITwEfile efile = Efile("CA", GovernmentCodeType.CAST, "100", SubmissionCategoryType.CORP);
            var manifestXslt = transforms.GetManifestTransformFileName("CA", "CCorp", "Default");
            var efileXslt = transforms.GetEfileTransformFileName("CA", "CCorp", "Default");

            Assert.True(transforms.DoesManifestTransformExist("CA", "CCorp", "Default") && transforms.DoesEfileTransformExist("CA", "CCorp", "Default"));
            Assert.False(transforms.DoesManifestTransformExist("CA", "Individual", "Default"));
            // The theory covers both overloads: one takes loaded XslCompiledTransform objects, and
            // the other takes the stylesheet file names.
            if (compiled)
            {
                var manifestTransform = new XslCompiledTransform();
                manifestTransform.Load(manifestXslt);
                var efileTransform = new XslCompiledTransform();
                efileTransform.Load(efileXslt);
                package.AddManifest(SubmissionPackagePaths.ManifestRootPath, efile, manifestTransform);
                package.AddEfile(SubmissionPackagePaths.EfileRootPath, efile, efileTransform);
            }
            else
            {
                package.AddManifest(SubmissionPackagePaths.ManifestRootPath, efile, manifestXslt);
                package.AddEfile(SubmissionPackagePaths.EfileRootPath, efile, efileXslt);
            }
            var zip = new ZipArchiveExtractor(new MemoryStream(package.ToByteArray()));

            var manifest = Manifest(zip);
            Assert.Equal("Manifest", (string)manifest.Attribute("transform"));
            // The transform keeps the manifest's content, so SubmissionType is still 100.
            Assert.Equal("100", (string)manifest.Element(Ftb + "SubmissionType"));
            Assert.Equal("Efile", (string)XDocument.Load(zip.GetFileStream("xml/12345620243500000001.xml")).Root.Attribute("transform"));
        }

        [Fact]
        public void EfileWithStateAndFederalAttachments()
        {
            var package = SubmissionPackageHelper.GetSubmissionPackage("NY", "state", "Individual");
            var efile = Efile("NY", GovernmentCodeType.NYST, "IT201", SubmissionCategoryType.IND);
            // The federal attachments arrive as a zip built in memory that holds one file.
            var container = new ZipArchiveBuilder();
            container.Add("8879.pdf", new byte[] { 4, 5, 6 });
            var pdf = new byte[] { 1, 2, 3 };

            package.AddManifest(SubmissionPackagePaths.ManifestRootPath, efile);
            package.AddEfile(SubmissionPackagePaths.EfileRootPath, efile);
            package.AddEfile(SubmissionPackagePaths.IrsRootPath, efile.IRSSubmissionId, efile.Data);
            package.AddAttachment(new BinaryAttachment { DocumentName = "w2.pdf", Data = pdf });
            package.AddFederalAttachment("federal.zip", container.ToBytes());
            var zip = new ZipArchiveExtractor(new MemoryStream(package.ToByteArray()));

            Assert.Equal(new[] { "manifest/manifest.xml", "xml/12345620243500000001.xml", "irs/xml/12345620243500000000.xml", "attachment/w2.pdf", "irs/attachment/8879.pdf" },
                zip.ArchiveEntryFileNames);
            Assert.Equal(pdf, zip.GetFileBytes("attachment/w2.pdf"));
            Assert.Equal(new byte[] { 4, 5, 6 }, zip.GetFileBytes("irs/attachment/8879.pdf"));
            // Attachments counts only the state attachment; the unpacked federal file is not
            // counted there.
            Assert.Equal(1, package.Attachments.Count);
        }
    }
}
