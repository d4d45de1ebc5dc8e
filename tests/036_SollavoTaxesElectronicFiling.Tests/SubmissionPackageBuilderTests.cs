/*
 * Builds state submission packages and opens them again with ZipArchiveExtractor to check their
 * entries. The input is a TwEfile for agency CA. GetStateRequiredFederalEfile reads the matching
 * federal .EFL file from the temporary folder into FederalCopyBytes. The builder then takes the
 * state return, that federal copy and any binary attachments, and either writes the zip to disk or
 * returns it as bytes. The Package value on the efile decides which manifest is written.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Sollavo.Taxes.ElectronicFiling.Proxy;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;
using Xunit;

namespace Sollavo.Taxes.ElectronicFiling.Tests
{
    public class SubmissionPackageBuilderTests : IDisposable
    {
        /// <summary>
        /// The root declares the efile prefix; the packaged federal copy is checked to have lost
        /// it.
        /// </summary>
        private const string FederalReturn = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><efile:Return xmlns:efile=\"http://www.irs.gov/efile\"><efile:ReturnHeader><efile:ReturnTypeCd>1040</efile:ReturnTypeCd></efile:ReturnHeader></efile:Return>";
        private static readonly XNamespace Ftb = "http://www.ftb.ca.gov/efile";
        /// <summary>
        /// The trailing separator lets tests build paths by simply appending a file name.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public SubmissionPackageBuilderTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Carries both the individual and the business submission types; Package decides which one
        /// ends up in the manifest.
        /// </summary>
        private static TwEfile CaEfile(string package)
        {
            return new TwEfile
            {
                AgencyId = "CA", Package = package, SubmissionId = "12345620243500000001", IRSSubmissionId = "12345620243500000000",
                Efin = "123456", TaxYear = "2024", Tin = "123456789", SubmissionCategory = SubmissionCategoryType.IND,
                CAIndividualSubmissionType = CAReturnType.Item540NR, CABusinessSubmissionType = Proxy.CABusiness.CAReturnType.Item565,
                CABusinessSubmissionCategory = Proxy.CABusiness.CASubmissionCategoryType.PART,
                Data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><ReturnState xmlns=\"http://www.ftb.ca.gov/efile\"><Form540/></ReturnState>")
            };
        }

        [Fact]
        public void BuildsManifestReturnFederalCopyAndAttachmentsIntoThePackageFile()
        {
            // The file name embeds the efile's TIN, which makes this the matching federal file.
            File.WriteAllText(folder + "E4123456789iUS0001.EFL", FederalReturn);
            var efile = CaEfile("individual");
            efile.GetStateRequiredFederalEfile(folder);
            var builder = new SubmissionPackageBuilderFactory().CreateSubmissionPackage();
            var pdf = new byte[] { 37, 80, 68, 70, 1, 2, 3 };

            builder.AddEfileToSubmissionPackage(SubmissionPackagePaths.xml, efile);
            builder.AddFederalEfileCopy(efile.FederalCopyBytes);
            builder.AddBinaryAttachmentsToSubmissionPackage(SubmissionPackagePaths.attachment,
                new BinaryAttachmentCollection { new BinaryAttachment { DocumentName = "w2.pdf", Data = pdf } });
            // Writes the zip as package.zip inside the folder.
            builder.BuildSubmissionPackage(folder, "package.zip");

            using (var file = File.OpenRead(folder + "package.zip"))
            {
                var zip = new ZipArchiveExtractor(file);
                // The manifest entry comes first even though the test never adds it. The state
                // return is named by SubmissionId, and the federal copy gets a fixed name.
                Assert.Equal(new[] { "manifest/manifest.xml", "xml/12345620243500000001.xml", "irs/xml/submission.xml", "attachment/w2.pdf" }, zip.ArchiveEntryFileNames);
                var manifest = XDocument.Load(zip.GetFileStream("manifest/manifest.xml")).Root;
                Assert.Equal(Ftb + "CA-SubmissionManifest", manifest.Name);
                // The individual package gives the manifest the 540NR type and the efile's IRS
                // submission id.
                Assert.Equal("540NR", (string)manifest.Element(Ftb + "SubmissionType"));
                Assert.Equal("12345620243500000000", (string)manifest.Element(Ftb + "IRSSubmissionId"));
                // The state has no template declaring the efile prefix, so the federal copy loses it.
                var federalCopy = Encoding.UTF8.GetString(zip.GetFileBytes("irs/xml/submission.xml"));
                Assert.DoesNotContain("efile:Return", federalCopy);
                // The copy still parses with its content intact; the element is found by local
                // name because its prefix is gone.
                Assert.Equal("1040", (string)XDocument.Parse(federalCopy).Descendants().Single(e => e.Name.LocalName == "ReturnTypeCd"));
                Assert.Equal(pdf, zip.GetFileBytes("attachment/w2.pdf"));
            }
        }

        [Fact]
        public void CaliforniaReturnOfAnotherPackageGetsTheBusinessManifest()
        {
            // Built directly, without the factory. ToByteArray returns the zip without touching
            // the disk.
            var builder = new SubmissionPackageBuilder();
            builder.AddEfileToSubmissionPackage(SubmissionPackagePaths.xml, CaEfile("partnership"));

            var zip = new ZipArchiveExtractor(new MemoryStream(builder.ToByteArray()));
            var manifest = XDocument.Load(zip.GetFileStream("manifest/manifest.xml")).Root;
            // Package partnership switches the manifest to business type 565 and category PART.
            Assert.Equal("565", (string)manifest.Element(Ftb + "SubmissionType"));
            Assert.Equal("PART", (string)manifest.Element(Ftb + "SubmissionCategory"));
        }

        [Fact]
        public void ReturnWithoutXmlDeclarationIsPackaged()
        {
            var efile = CaEfile("individual");
            // Data without an XML declaration must still be read and packaged.
            efile.Data = Encoding.UTF8.GetBytes("<ReturnState xmlns=\"http://www.ftb.ca.gov/efile\"><Form540/></ReturnState>");
            var builder = new SubmissionPackageBuilder();
            builder.AddEfileToSubmissionPackage(SubmissionPackagePaths.xml, efile);

            var zip = new ZipArchiveExtractor(new MemoryStream(builder.ToByteArray()));
            Assert.Equal(Ftb + "ReturnState", XDocument.Load(zip.GetFileStream("xml/12345620243500000001.xml")).Root.Name);
        }

        [Fact]
        public void StateRequiredFederalEfileIsFoundByYearTinAndPackage()
        {
            // A file with another TIN sits beside the match and must be skipped.
            File.WriteAllText(folder + "E4999999999iUS0001.EFL", "other");
            File.WriteAllText(folder + "E4123456789iUS0001.EFL", FederalReturn);
            var efile = CaEfile("individual");

            efile.GetStateRequiredFederalEfile(folder);
            Assert.Equal(FederalReturn, Encoding.UTF8.GetString(efile.FederalCopyBytes));

            efile.Tin = "555443333";
            // For a TIN with no file the lookup throws, and FederalCopyBytes stays null.
            Assert.Throws<FileNotFoundException>(() => efile.GetStateRequiredFederalEfile(folder));
            Assert.Null(efile.FederalCopyBytes);
        }

        [Fact]
        public void AttachmentsGoOnlyUnderTheAttachmentPath()
        {
            var builder = new SubmissionPackageBuilder();
            // Attachments are refused under the xml path and an efile under the attachment path,
            // each with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() =>
                builder.AddBinaryAttachmentsToSubmissionPackage(SubmissionPackagePaths.xml, new BinaryAttachmentCollection()));
            Assert.Throws<ArgumentOutOfRangeException>(() => builder.AddEfileToSubmissionPackage(SubmissionPackagePaths.attachment, CaEfile("individual")));
        }
    }
}
