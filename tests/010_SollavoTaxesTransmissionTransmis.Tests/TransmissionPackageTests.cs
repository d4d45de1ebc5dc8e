/*
 * Checks transmission packages end to end. FullPackage fills a package with every kind of
 * return-bundle and package-level item, and Build writes it through a byte-array out adaptor. The
 * tests then either read the bytes back with TransmissionPackage.LoadPackage, or open them as a
 * zip with Ionic.Zip and deserialize manifest.xml with XmlSerializer, to compare what was added
 * with what was written. Further tests cover the file and stream adaptors, the id lookups of
 * LorviLinDataModelHelper, and the errors raised for unknown names and invalid input. The nested
 * classes at the end implement the parameter interfaces that the package API takes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Ionic.Zip;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using WebServiceComms;
using Xunit;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Tests
{
    public class TransmissionPackageTests
    {
        /// <summary>
        /// One factory is shared by every test; Data wraps UTF-8 text in an in adaptor, so item
        /// contents are compared as decoded text.
        /// </summary>
        static readonly InOutAdaptorInteropFactory Adaptors = new InOutAdaptorInteropFactory();
        static IInAdaptor Data(string text) => Adaptors.CreateByteArrayIn(System.Text.Encoding.UTF8.GetBytes(text));

        /// <summary>A package with one item of every kind, as the desktop program fills one.</summary>
        static TransmissionPackage FullPackage()
        {
            // The client id, product and version given here are the values that the load and
            // manifest tests read back.
            TransmissionPackage package = new PackageFactory().CreatePackage("CLIENT-1", Product.TWD, "2025.3");
            // The TIN is nine digits without dashes; InvalidInput_IsRejected shows that a dashed
            // TIN is refused.
            ReturnBundle bundle = package.AddReturnBundle("123456789", "Doe, Jane", "RET-1", "2025");
            bundle.FilingStatus = FilingStatus.Single;
            // LoadPackage_ReadsBackEveryItemKind expects this value to leave bank and fee-collect
            // accepted and audit shield not accepted.
            bundle.Disclosures.SetDisclosures(5);
            // The IRS site code AU is expected to load back as ServiceCenter.Austin and to appear
            // as Austin in the manifest.
            EfileItem efile = bundle.AddEfileItem(Jurisdiction.Federal, ServiceCenter.ParseIrsProcessingSite("AU"), AldenoReturnType.IndividualReturn,
                Period.Annual, Data("<Return/>"), "SUB-1", "192.0.2.1", new DateTime(2026, 2, 1), "00-11", "P0001", new DateTime(2026, 2, 1, 10, 0, 0));
            efile.ClientEfileId = "6f1c2d3e-4b5a-4c6d-8e7f-90a1b2c3d4e5";
            // The refund is held as a float and compared with 2150f after loading;
            // DemographicParams gives the same 2150 as FederalRefund.
            efile.RefundAmount = 2150;
            // The piggyback state loads back as Jurisdiction.California and is written to the
            // manifest as StateCalifornia.
            efile.AddPiggybackState("state-1", Jurisdiction.California);
            efile.AddVersionItem("Form1040", "f1040.dll", VersionType.Form, "25.3", true, PackageType.PT_1040, "2025v3.0");
            efile.AddDemographicInformation(new DemographicParams());
            efile.AddAttachmentItem("w2.pdf", Data("W-2"));
            // The bank app and the attachment each become their own archive entry, found through
            // the ArchiveFilename the manifest gives them.
            efile.AddBankAppItem("BANKAPP-1", Bank.SFSRAC, Data("bank app"));
            bundle.AddJFileItem(Data("jfile"));
            bundle.AddTaxReturnItem("DoeJane.25i", Data("export"));
            bundle.AddDBUpdateItem(Data("db update"));
            package.AddSystemSnapshotItem(Data("snapshot"));
            package.AddFeePaymentRecItem(Data("fee"));
            package.AddCheckPrintRecItem(Data("checks"), Bank.SantaBarbara);
            package.AddBankAppFixItem("FIX-1", Bank.SFSRAC, Data("fix"));
            package.AddBankAppUpdateItem("UPD-1", Bank.Republic, Data("update"));
            package.AddMailItem(new[] { "123456", "654321" }, Data("mail"));
            package.AddMiscFileItem(new MiscParams()).AddVersionItem("Engine", "engine.dll", 3, "7.1", false, 13, "1.0");
            // There are seven package-level items in all, the count that
            // LoadPackage_ReadsAPackageWhoseEntriesCarryComments checks; the misc file's version
            // item repeats the values of MiscParams.
            return package;
        }

        static byte[] Build(TransmissionPackage package)
        {
            // Builds in memory and returns the whole archive, so a test can load the same bytes or
            // open them as a zip.
            ByteArrayOut output = Adaptors.CreateByteArrayOut();
            package.BuildPackage(output);
            return output.ByteArray;
        }

        [Fact]
        public void BuildPackage_ThroughTheFileAdaptor_WritesAPackageThatLoads()
        {
            // The file gets a fresh name in the temp folder, and the finally block deletes it even
            // when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            try
            {
                FullPackage().BuildPackage(Adaptors.CreateFileOut(path));
                // The file in adaptor yields the file's bytes, which LoadPackage then reads from a
                // stream.
                TransmissionPackage loaded = TransmissionPackage.LoadPackage(new MemoryStream(Adaptors.CreateFileIn(path).ReadFromAdaptor()));
                Assert.Equal("CLIENT-1", loaded.XmitClientId);
                Assert.Single(loaded.ReturnBundles);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void LoadPackage_ReadsBackEveryItemKind()
        {
            TransmissionPackage loaded = TransmissionPackage.LoadPackage(new MemoryStream(Build(FullPackage())));

            Assert.Equal(Product.TWD, loaded.Product);
            Assert.Equal("2025.3", loaded.ProductVersion);
            ReturnBundle bundle = loaded.ReturnBundles.Single();
            Assert.Equal("123456789", bundle.TaxpayerTin);
            Assert.Equal(FilingStatus.Single, bundle.FilingStatus);
            // The disclosure value set in FullPackage must give exactly this combination of the
            // three flags.
            Assert.True(bundle.Disclosures.BankAccepted && bundle.Disclosures.FeeCollectAccepted && !bundle.Disclosures.AuditShieldAccepted);

            EfileItem efile = bundle.ReturnBundleItems.OfType<EfileItem>().Single();
            Assert.Equal(Jurisdiction.Federal, efile.Jurisdiction);
            Assert.Equal(ServiceCenter.Austin, efile.ServiceCenter);
            Assert.Equal(AldenoReturnType.IndividualReturn, efile.AldenoReturnType);
            Assert.Equal(Period.Annual, efile.Period);
            // RefundAmount is a float, so the 2150 that was set compares as 2150f.
            Assert.Equal(2150f, efile.RefundAmount);
            Assert.Equal("<Return/>", System.Text.Encoding.UTF8.GetString(efile.ItemData));
            Assert.Equal(Jurisdiction.California, efile.PiggybackState.Jurisdiction);
            Assert.Equal("25.3", efile.VersionItems.Single().Version);
            Assert.Equal(PackageType.PT_1040, efile.VersionItems.Single().PackageType);
            Assert.Equal(2150, efile.DemographicInfo.FederalRefund);
            // The DisbursementClass text BankProduct from DemographicParams comes back as this
            // enum value.
            Assert.Equal(DisbursementType.BankProduct, efile.DemographicInfo.DisbursementClass);
            Assert.Equal("w2.pdf", efile.Attachments.OfType<AttachmentItem>().Single().Name);
            Assert.Equal(Bank.SFSRAC, efile.BankAppItem.Bank);
            Assert.Equal("DoeJane.25i", bundle.ReturnBundleItems.OfType<TaxReturnItem>().Single().ReturnExportFilename);
            Assert.Single(bundle.ReturnBundleItems.OfType<JFileItem>());
            Assert.Single(bundle.ReturnBundleItems.OfType<DBUpdateItem>());

            // Package items load in this order, which is not the order FullPackage adds them in:
            // BankAppFix was added before BankAppUpdate.
            Assert.Equal(new[] { "SystemSnapshotItem", "FeePaymentRecItem", "CheckPrintRecItem", "BankAppUpdateItem", "BankAppFixItem", "MailItem", "MiscellaneousFileItem" },
                loaded.PackageItems.Select(i => i.GetType().Name));
            Assert.Equal(Bank.SantaBarbara, loaded.PackageItems.OfType<CheckPrintRecItem>().Single().Bank);
            Assert.Equal(Bank.Republic, loaded.PackageItems.OfType<BankAppUpdateItem>().Single().Bank);
            // The EFINs given to AddMailItem come back as the same array in the same order.
            Assert.Equal(new[] { "123456", "654321" }, loaded.PackageItems.OfType<MailItem>().Single().DestEFINs);
            Assert.Equal("update", System.Text.Encoding.UTF8.GetString(loaded.PackageItems.OfType<BankAppUpdateItem>().Single().ItemData));
        }

        [Fact]
        public void Manifest_ListsWhatWasAdded_AndNamesEntriesOfAValidZip()
        {
            byte[] bytes = Build(FullPackage());
            using (ZipFile zip = ZipFile.Read(new MemoryStream(bytes)))
            {
                // Extracting checks each entry's CRC-32 against its data.
                var entries = zip.Entries.ToDictionary(e => e.FileName, e => { var m = new MemoryStream(); e.Extract(m); return m.ToArray(); });
                // The other entries are reached through the archive names that this manifest
                // lists.
                var manifest = (TransmissionManifest)new XmlSerializer(typeof(TransmissionManifest)).Deserialize(new MemoryStream(entries["manifest.xml"]));

                // The manifest stores some values as text, such as Product.TWD as TWD and the
                // filing status as Single.
                Assert.Equal("TWD", manifest.Product);
                Assert.Equal("CLIENT-1", manifest.XmitClientId);
                TransmissionManifestReturnBundle bundle = manifest.ReturnBundle.Single();
                Assert.Equal("Single", bundle.FilingStatus);
                // FullPackage never sets Live; it is the directive the manifest carries for this
                // package.
                Assert.Equal(ProcessingDirectiveType.Live, bundle.ProcessingDirective);
                TransmissionManifestReturnBundleEFile efile = bundle.EFile.Single();
                // Jurisdiction.Federal on the efile item is expected as StateUS in the manifest.
                Assert.Equal(JurisdictionClassType.StateUS, efile.Jurisdiction);
                Assert.Equal(ServiceCenterClassType.Austin, efile.ServiceCenter);
                Assert.Equal(ReturnTypeClassType.Individual, efile.ReturnType);
                Assert.Equal(ReturnSubTypeClassType.Return, efile.ReturnSubType);
                Assert.Equal(JurisdictionClassType.StateCalifornia, efile.PiggybackState.Jurisdiction);
                Assert.Equal(VersionDataType.Form, efile.VersionData.Single().Type);
                Assert.Equal(DisbursementClassType.DisbursementClassProduct, efile.DemographicInfo.DisbursementClass);
                // Each ArchiveFilename in the manifest must be a key of the extracted entries,
                // which ties the manifest to the archive's content.
                Assert.Equal("W-2", System.Text.Encoding.UTF8.GetString(entries[efile.Attachment.Single().ArchiveFilename]));
                Assert.Equal("bank app", System.Text.Encoding.UTF8.GetString(entries[efile.BankApp.ArchiveFilename]));
                Assert.Equal("export", System.Text.Encoding.UTF8.GetString(entries[bundle.ReturnExport.ArchiveFilename]));
                Assert.True(bundle.DisclosureFlags.Bank && bundle.DisclosureFlags.FeeCollect);
                // Bank.Republic, given to AddBankAppUpdateItem, is expected under the bank name
                // RefundsNow.
                Assert.Equal("RefundsNow", manifest.BankAppUpdate.Single().BankName);
                // The version item added to the misc file with type 3 is expected as EfileEngine.
                Assert.Equal(VersionDataType.EfileEngine, manifest.MiscellaneousFile.Single().VersionData.Single().Type);
                // Every item file the manifest names is in the archive, each under its own name.
                Assert.Equal(14, entries.Count);
            }
        }

        [Fact]
        public void LoadPackage_ReadsAPackageWhoseEntriesCarryComments()
        {
            // Rewrites the built archive with a comment on every entry, and LoadPackage must still
            // find each one.
            var commented = new MemoryStream();
            using (ZipFile zip = ZipFile.Read(new MemoryStream(Build(FullPackage()))))
            {
                foreach (ZipEntry entry in zip.Entries)
                    entry.Comment = "checked";
                zip.Save(commented);
            }

            TransmissionPackage loaded = TransmissionPackage.LoadPackage(new MemoryStream(commented.ToArray()));
            Assert.Equal("123456789", loaded.ReturnBundles.Single().TaxpayerTin);
            // All seven package-level items from FullPackage are still found.
            Assert.Equal(7, loaded.PackageItems.Count());
        }

        [Fact]
        public void LeadsSupplyData_GoesIntoTheEfilesManifest_AndReadsBack()
        {
            // A minimal package whose only efile item carries leads data.
            TransmissionPackage package = new PackageFactory().CreatePackage("C", Product.TWD, "1");
            EfileItem efile = package.AddReturnBundle("123456789", "x", "1", "2025").AddEfileItem(Jurisdiction.Federal, ServiceCenter.Austin,
                AldenoReturnType.IndividualReturn, Period.Annual, Data("<Return/>"), "SUB-1", "192.0.2.1", new DateTime(2026, 2, 1), "00-11", "P0001", new DateTime(2026, 2, 1, 10, 0, 0));
            efile.AddLeadsSupplyDataItem(new LeadsParams());
            byte[] bytes = Build(package);

            using (ZipFile zip = ZipFile.Read(new MemoryStream(bytes)))
            {
                var manifest = new MemoryStream();
                zip["manifest.xml"].Extract(manifest);
                manifest.Position = 0;
                TransmissionManifestReturnBundleEFileLeadsSupplyData leads = ((TransmissionManifest)new XmlSerializer(typeof(TransmissionManifest)).Deserialize(manifest))
                    .ReturnBundle.Single().EFile.Single().LeadsSupplyData;
                // The manifest's Filename is the Name from LeadsParams, while ArchiveFilename, a
                // separate value, gives where the content sits in the zip.
                Assert.Equal("leads.json", leads.Filename);
                var data = new MemoryStream();
                zip[leads.ArchiveFilename].Extract(data);
                Assert.Equal("{\"clientID\":\"C1\"}", System.Text.Encoding.UTF8.GetString(data.ToArray()));
            }
            EfileItem loaded = TransmissionPackage.LoadPackage(new MemoryStream(bytes)).ReturnBundles.Single().ReturnBundleItems.OfType<EfileItem>().Single();
            // After loading, GetFirstPackageItem finds the leads item among the efile's child
            // items.
            LeadsSupplyDataItem item = loaded.GetFirstPackageItem<LeadsSupplyDataItem>();
            Assert.Equal("leads.json", item.Name);
            Assert.Equal("{\"clientID\":\"C1\"}", System.Text.Encoding.UTF8.GetString(item.ItemData));
        }

        [Theory]
        [InlineData("OG1041", ServiceCenterClassType.Ogden1041)]
        [InlineData("", ServiceCenterClassType.UnknownCenter)]
        public void EveryServiceCenter_GoesIntoTheManifest_AndComesBack(string irsSite, ServiceCenterClassType inManifest)
        {
            TransmissionPackage package = new PackageFactory().CreatePackage("C", Product.TWD, "1");
            // OG1041 maps to Ogden1041 and an empty code to UnknownCenter; in both cases the
            // loaded ServiceCenter must equal the parsed one, so an unknown center round-trips
            // too.
            ServiceCenter center = ServiceCenter.ParseIrsProcessingSite(irsSite);
            package.AddReturnBundle("123456789", "x", "1", "2025").AddEfileItem(Jurisdiction.Federal, center, AldenoReturnType.IndividualReturn,
                Period.Annual, Data("<Return/>"), "SUB-1", "192.0.2.1", new DateTime(2026, 2, 1), "00-11", "P0001", new DateTime(2026, 2, 1, 10, 0, 0));
            byte[] bytes = Build(package);

            using (ZipFile zip = ZipFile.Read(new MemoryStream(bytes)))
            {
                var manifest = new MemoryStream();
                zip["manifest.xml"].Extract(manifest);
                manifest.Position = 0;
                Assert.Equal(inManifest, ((TransmissionManifest)new XmlSerializer(typeof(TransmissionManifest)).Deserialize(manifest)).ReturnBundle.Single().EFile.Single().ServiceCenter);
            }
            EfileItem loaded = TransmissionPackage.LoadPackage(new MemoryStream(bytes)).ReturnBundles.Single().ReturnBundleItems.OfType<EfileItem>().Single();
            Assert.Equal(center, loaded.ServiceCenter);
        }

        [Fact]
        public void StreamIn_ReadsTheWholeStream_WhereverItsPositionIs()
        {
            var stream = new MemoryStream();
            stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            // After Write the position is at the end (3), yet all three bytes must come back, so
            // the adaptor reads from the start rather than from the current position.
            Assert.Equal(new byte[] { 1, 2, 3 }, Adaptors.CreateStreamIn(stream).ReadFromAdaptor());
        }

        [Fact]
        public void Lookups_MapTheDesktopIds()
        {
            // The expected values pin the helper's lookup tables, so a changed entry shows up
            // here.
            var helper = new LorviLinDataModelHelper();
            Assert.Equal(1, helper.GetProductTypeId());
            Assert.Equal("TWD", helper.GetProductTypeName());
            Assert.Equal(6, helper.GetPackageTypeId("US"));
            Assert.Equal(ReturnType.SCORP.Id, helper.GetReturnTypeId("SS"));
            Assert.Equal(ReturnType.BankApp.Id, helper.GetReturnTypeId("B"));
            Assert.Equal(ReturnSubType.Extension.Id, helper.GetReturnSubTypeId(true));
            Assert.Equal(66, helper.GetJurisdictionTypeId("NYC"));
            // The id found by GetEfileTypeId is turned back into a name, so both lookups are
            // checked together.
            Assert.Equal("IndStateExtCA", helper.GetEfileTypeName(helper.GetEfileTypeId(6, 2, 6)));
            // A package lookup passes over types that have no package (BusinessExtension_7004).
            Assert.Equal(321, helper.GetEfileTypeId(11, 2, 52));
            Assert.Equal("IndStateQTR2KS", helper.GetEfileTypeName(helper.GetEfileTypeId(1, 18, 20, 2)));
            // The two numbers are joined with a dash, so 13 and 1 give 13-1.
            Assert.Equal("13-1", helper.GetAldenoReturnTypeId(13, 1));
        }

        [Fact]
        public void JurisdictionType_IdsParseBackToTheirJurisdiction()
        {
            // ParseId applied to a jurisdiction's Id must give back that jurisdiction's one-letter
            // name.
            Assert.Equal("L", JurisdictionType.ParseId(JurisdictionType.RefundAdvantage.Id).Name);
            Assert.Equal("Q", JurisdictionType.ParseId(JurisdictionType.Advent.Id).Name);
        }

        [Fact]
        public void UnknownNames_AreRejected()
        {
            var helper = new LorviLinDataModelHelper();
            // Unknown codes raise ArgumentOutOfRangeException, and so does an unknown product id
            // passed in through PackageParams.
            Assert.Throws<ArgumentOutOfRangeException>(() => helper.GetPackageTypeId("ZZ"));
            Assert.Throws<ArgumentOutOfRangeException>(() => helper.GetReturnTypeId("ZZ"));
            Assert.Throws<ArgumentOutOfRangeException>(() => helper.GetJurisdictionTypeId("XX"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new PackageFactory().CreatePackage(new PackageParams { ProductId = 99 }));
            // A combination with no efile type raises a plain Exception; Assert.Throws matches the
            // exact type.
            Assert.Throws<Exception>(() => helper.GetEfileTypeId(6, 18, 19));
        }

        [Fact]
        public void InvalidInput_IsRejected()
        {
            TransmissionPackage package = new PackageFactory().CreatePackage("C", Product.TWD, "1");
            // A TIN with dashes is refused when the bundle is added.
            Assert.Throws<ArgumentException>(() => package.AddReturnBundle("123-45-6789", "x", "1", "2025"));
            ReturnBundle bundle = package.AddReturnBundle("123456789", "x", "1", "2025");
            // The ten-argument AddEfileItem with these values is refused with InvalidDataException
            // as soon as it is called.
            Assert.Throws<InvalidDataException>(() => bundle.AddEfileItem(Jurisdiction.Federal, ServiceCenter.Austin, AldenoReturnType.IndividualReturn,
                Period.Annual, Data("r"), "S", "ip", DateTime.Now, "mac", "ptin"));
            Assert.Throws<ArgumentException>(() => bundle.AddTaxReturnItem("", Data("r")));
            package.AddMailItem(new MailParams());
            // Adding the item built from MailParams succeeds, and only Build fails, with a plain
            // Exception.
            Assert.Throws<Exception>(() => Build(package));
            // An empty stream is not a package, so it raises ArgumentException.
            Assert.Throws<ArgumentException>(() => TransmissionPackage.LoadPackage(new MemoryStream()));
        }

        /// <summary>
        /// Only ProductId is set by the test, and the other properties stay null.
        /// </summary>
        class PackageParams : ParamInterfaces.IPackageParams
        {
            public string XmitClientId { get; set; }
            public int ProductId { get; set; }
            public string ProductVersion { get; set; }
        }

        class MailParams : ParamInterfaces.IMailItemParams
        {
            /// <summary>
            /// Supplies item data only, unlike the AddMailItem call in FullPackage, which also
            /// passes two EFINs; each read makes a new adaptor over the same text.
            /// </summary>
            public IInAdaptor ItemData => Data("mail");
        }

        class LeadsParams : ParamInterfaces.ILeadsSupplyDataItemParams
        {
            /// <summary>
            /// This name becomes both the manifest's Filename and the loaded item's Name.
            /// </summary>
            public string Name => "leads.json";
            public IInAdaptor ItemData => Data("{\"clientID\":\"C1\"}");
        }

        /// <summary>
        /// Its values match the version item that FullPackage adds to the misc file: Engine,
        /// engine.dll, type 3, 7.1, unprotected, package type 13, schema 1.0.
        /// </summary>
        class MiscParams : ParamInterfaces.IMiscellaneousFileItemParams
        {
            public string Name => "Engine";
            public string Filename => "engine.dll";
            public int VersionTypeId => 3;
            public string Version => "7.1";
            public bool Uprotected => false;
            public int PackageTypeId => 13;
            public string SchemaVersion => "1.0";
            public IInAdaptor ItemData => Data("misc");
        }

        /// <summary>
        /// FederalRefund matches the efile's RefundAmount of 2150, and DisbursementClass is the
        /// text read back as DisbursementType.BankProduct; the phone, email and ID fields are null.
        /// </summary>
        class DemographicParams : ParamInterfaces.IDemographicInfomration
        {
            public string TIN => "123456789";
            public string SpouseTIN => null;
            public string TaxPayerName => "Jane Doe";
            public string SpouseName => null;
            public DateTime LastTimeReturnEdited => new DateTime(2026, 1, 31);
            public float PrepFees => 125.5f;
            public string DisbursementClass => "BankProduct";
            public string DCN => "001";
            public int DependentCount => 2;
            public string ExtensionType => "1";
            public int EICAmount => 400;
            public int FederalRefund => 2150;
            public int StateRefund => 310;
            public DateTime TaxPayerDOB => new DateTime(1980, 5, 17);
            public string CellPhone => null;
            public string EmailAddress => null;
            public string TextLanguage => "Spanish";
            public string TaxPayerIdType => null;
            public string TaxPayerIdNumber => null;
            public string TaxPayerIdIssueDate => null;
            public string TaxPayerIdExpirationDate => null;
            public string TaxPayerIdIssuingAgency => null;
            public string HomePhone => null;
            public string WorkPhone => null;
            public string EmailOptin => null;
            public string SmsTextOptin => null;
        }
    }
}
