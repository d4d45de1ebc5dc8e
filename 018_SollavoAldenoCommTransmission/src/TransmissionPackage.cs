using Sollavo.Aldeno.Constants;
using Sollavo.Aldeno.Core.DataModel;
using Sollavo.Aldeno.TransmissionUtils;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TransmissionManifest = WebServiceComms.TransmissionManifest;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// Model object for all EFILE transmissions.
    /// </summary>
    [Guid("54DB730B-4DC9-40f4-A300-F31C1278044E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class TransmissionPackage
    {
        /// <summary>
        /// This is the name that all of the transmission manifest will be
        /// saved as inside the zip archive.
        /// </summary>
        private const string ManifestName = "manifest.xml";

        /// <summary>
        /// ClientId of the transmitting computer
        /// </summary>
        private string _xmitClientId;

        /// <summary>
        /// ALDENO product that this transmission will be processed by.
        /// </summary>
        private Product _product;

        /// <summary>
        /// Version of the ALDENO product that this transmission will be 
        /// processed by.
        /// </summary>
        private string _productVersion;

        /// <summary>
        /// Actual data that defines and manages the transmission archive
        /// </summary>
        private TransmissionManifest _transmissionManifest;

        /// <summary>
        /// This class contains the main logic for the zip file encapsulation for transmission
        /// </summary>
        /// <param name="adaptor">IOutAdaptor</param>
        private void CreateZip(IOutAdaptor adaptor)
        {
            // Create an adaptor to the .Net implemented zip library
            // This class holds the actual zip file and allows us to store files
            // within that zip file.
            ZipArchiveBuilderWrapper archive = new ZipArchiveBuilderWrapper();

            // The manifest is built before this call, so it must already hold the final file
            // names, and CreateTransmissionManifest must run first.
            AddManifestToArchive(archive);

            // Now that we have the return bundles, we need to see if any of the 
            // these are archived.  If so we need to write those to zip file and 
            // then generate xml for them.
            _returnBundles.AddFilesToArchive(archive);

            // Loose package items are written after the return bundle files. Their names were
            // already given out in AssignFilenames, so the write order does not affect naming.
            _packageItems.BuildArchive(archive);

            // Now that the archive is complete send it to whoever is asking for it.
            adaptor.WriteToAdaptor(archive.ToStream());
        }

        private void AddManifestToArchive(IArchiveBuilderWrapper archive)
        {
            // The stream is handed to the archive without being rewound or disposed. Reading it
            // back depends on how the archive builder handles the stream position.
            MemoryStream streamout = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(_transmissionManifest.GetType());
            // UTF8Encoding(false) leaves out the byte order mark, so the manifest starts directly
            // with the XML declaration.
            XmlTextWriter writer = new XmlTextWriter(streamout, new UTF8Encoding(false));
            serializer.Serialize(writer, _transmissionManifest);
            archive.Add(ManifestName, streamout);
        }

        private void CreateTransmissionManifest()
        {
            // Rebuilt from scratch on each build, so calling BuildPackage again reflects items
            // added since the last build.
            _transmissionManifest = null; //ensure it is reinitialized.
            _transmissionManifest = new TransmissionManifest();
            _transmissionManifest.Product = Product.Name;
            _transmissionManifest.XmitClientId = this.XmitClientId;
            _transmissionManifest.ProductVersion = this.ProductVersion;

            _transmissionManifest.BankAppFix = this._packageItems.GetAllBundleItemManifests<WebServiceComms.TransmissionManifestBankAppFix, BankAppFixItem>();
            _transmissionManifest.BankAppUpdate = this._packageItems.GetAllBundleItemManifests<WebServiceComms.TransmissionManifestBankAppUpdate, BankAppUpdateItem>();
            // The manifest holds a single check print record and a single system snapshot. Only
            // the first item of each type is written, and any extra ones get no manifest entry.
            _transmissionManifest.CheckPrintRecord = this._packageItems.GetFirstBundleItemManifest<WebServiceComms.TransmissionManifestCheckPrintRecord, CheckPrintRecItem>();
            _transmissionManifest.FeePaymentRecord = this._packageItems.GetAllBundleItemManifests<WebServiceComms.TransmissionManifestFeePaymentRecord, FeePaymentRecItem>();
            _transmissionManifest.SystemSnapshot = this._packageItems.GetFirstBundleItemManifest<WebServiceComms.TransmissionManifestSystemSnapshot, SystemSnapshotItem>();

            _transmissionManifest.ReturnBundle = this._returnBundles.ToReturnBundleArray();

            _transmissionManifest.Mail = this._packageItems.GetAllBundleItemManifests<WebServiceComms.TransmissionManifestMail, MailItem>();
        }

        #region Public methods

        /// <summary>
        /// ClientId of the transmitting computer
        /// </summary>
        public string XmitClientId
        {
            get { return _xmitClientId; }
        }
        /// <summary>
        /// ALDENO product that this transmission will be processed by.
        /// </summary>
        public Product Product
        {
            get { return _product; }
        }
        /// <summary>
        /// Version of the ALDENO product that this transmission will be 
        /// processed by.
        /// </summary>
        public string ProductVersion
        {
            get { return _productVersion; }
        }

        /// <summary>
        /// List of e-file bundles contained in this transmission.
        /// </summary>
        [Obsolete("Use ReturnBundles instead")]
        public ReadOnlyCollectionEx<ReturnBundle> EfileBundles
        {
            // Returns a new read-only wrapper on each call, so callers cannot add to or remove
            // from the internal list through it.
            get { return new ReadOnlyCollectionEx<ReturnBundle>(this._returnBundles); }
        }

        /// <summary>
        /// List of e-file bundles contained in this transmission.
        /// </summary>
        public ReadOnlyCollectionEx<ReturnBundle> ReturnBundles
        {
            get { return new ReadOnlyCollectionEx<ReturnBundle>(this._returnBundles); }
        }

        public ReadOnlyCollectionEx<PackageItem> PackageItems
        {
            get { return new ReadOnlyCollectionEx<PackageItem>(this._packageItems); }
        }


        private ReturnBundleList _returnBundles = new ReturnBundleList();

        private PackageItemList _packageItems = new PackageItemList();

        /// <summary>
        /// Intended for internal use only.
        /// </summary>
        /// <param name="packageParam"></param>
        internal TransmissionPackage(IPackageParams packageParam)
            : this(packageParam.XmitClientId, Product.ParseId(packageParam.ProductId), packageParam.ProductVersion)
        {
        }

        internal TransmissionPackage(string xmitClientId, Product product, string productVersion)
        {
            this._xmitClientId = xmitClientId;
            this._product = product;
            this._productVersion = productVersion;
        }

        /// <summary>
        /// This is constructor is used to load a transmission from archive.
        /// </summary>
        /// <param name="archive">The archive to load the transmission from.</param>
        internal TransmissionPackage(IArchiveExtractorWrapper archive)
        {
            // A package loaded this way gets its product, version and client id from the manifest
            // rather than from constructor arguments.
            LoadDataFromManifest(archive);
        }

        private void LoadDataFromManifest(IArchiveExtractorWrapper archive)
        {
            // The archive must contain an entry named manifest.xml, because everything else is
            // located through the manifest.
            var xmlStream = archive.GetFileStream(ManifestName);
            var serializer = new XmlSerializer(typeof(TransmissionManifest));
            // DTD processing is turned off and no resolver is set, so the manifest XML cannot pull
            // in external entities or DTDs while being read.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            _transmissionManifest = (TransmissionManifest)serializer.Deserialize(XmlReader.Create(xmlStream, readerSettings));

            // Now that we have the transaction manifest, cascade through the sections and create the 
            // internal tax return objects to support this transmission
            LoadPrivateFieldsFromManifest(_transmissionManifest);

            // Create the effile bundels from the archive
            _returnBundles.CreateBundlesFromManifest(_transmissionManifest.ReturnBundle, archive);
            // Return bundles are created before loose items. Both read their data from the archive
            // using names recorded in the manifest.
            LoadPackageItemsFromManifest(_transmissionManifest, archive);
        }

        private void LoadPrivateFieldsFromManifest(TransmissionManifest manifest)
        {
            // Parsed by name, while the IPackageParams constructor parses by id. The manifest
            // stores the product name, as CreateTransmissionManifest writes it.
            _product = Product.ParseName(manifest.Product);
            _productVersion = manifest.ProductVersion;
            _xmitClientId = manifest.XmitClientId;
        }

        /// <summary>
        /// Create a return bundle that will be associated with this transmission.
        /// </summary>
        /// <param name="taxpayerTin">The TaxpayerTin or SpouseTin</param>
        /// <param name="clientReturnName">OPTIONAL:The name associated to this return bundle</param>
        /// <param name="clientReturnId">The client generated return bundle Id.  This Id must Uniquely 
        /// identity each return bundle that will be put into the transmission.  If you do not need 
        /// a client specific identity for the return bundle, you may pass in null and the transmission will 
        /// generate an identity itself.</param>
        /// <param name="taxYear">The tax year of the return bundle</param>
        /// <returns>ReturnBundle that will be put in this transmission package</returns>
        public ReturnBundle AddReturnBundle(string taxpayerTin, string clientReturnName, string clientReturnId, string taxYear)
        {
            ReturnBundle bundle = new ReturnBundle(taxpayerTin, clientReturnName, clientReturnId, taxYear);
            _returnBundles.Add(bundle);
            return bundle;
        }

        /// <summary>
        /// Create a return bundle that will be associated with this transmission.
        /// </summary>
        /// <param name="returnBundleParams"></param>
        /// <returns>ReturnBundle that will be put in this transmission package</returns>
        public ReturnBundle AddReturnBundle(IReturnBundleParams returnBundleParams)
        {
            // Forwards to the string overload, so both overloads create and register the bundle
            // the same way.
            return AddReturnBundle(returnBundleParams.TaxpayerTin, returnBundleParams.ClientReturnName, returnBundleParams.ClientReturnId, returnBundleParams.TaxYear);
        }

        /// <summary>
        /// Create a E-file bundle that will be associated with this transmission.
        /// </summary>
        /// <param name="taxpayerTin">The TaxpayerTin or SpouseTin</param>
        /// <param name="taxpayerName">The name associated to this return bundle</param>
        /// <param name="clientReturnId">The client generated return bundle Id.  This Id must Uniquely 
        /// identity each return bundle that will be put into the transmission.  If you do not need 
        /// a client specific identity for the return bundle, you may pass in null and the transmission will 
        /// generate an identity itself.</param>
        /// <param name="taxYear">The tax year of the return bundle</param>
        /// <returns>ReturnBundle that will be put in this transmission package</returns>
        [Obsolete("Use AddReturnBundle instead")]
        public ReturnBundle AddEfileBundle(string taxpayerTin, string taxpayerName, string clientReturnId,
                                           string taxYear)
        {
            return AddReturnBundle(taxpayerTin, taxpayerName, clientReturnId, taxYear);
        }

        /// <summary>
        /// Create a E-file bundle that will be associated with this transmission.
        /// </summary>
        /// <param name="returnBundleParams"></param>
        /// <returns>ReturnBundle that will be put in this transmission package</returns>
        [Obsolete("Use AddReturnBundle instead")]
        public ReturnBundle AddEfileBundle(IReturnBundleParams returnBundleParams)
        {
                        // Kept for compatibility. Behaves exactly like AddReturnBundle.
                        return AddReturnBundle(
                returnBundleParams.TaxpayerTin,
                returnBundleParams.ClientReturnName,
                returnBundleParams.ClientReturnId, 
                returnBundleParams.TaxYear);
        }

        /// <summary>
        /// This is used to create all the loose bundle items that are contained within a transmission
        /// </summary>
        /// <param name="transmissionManifest">The recently loaded manifest file with data about the package.</param>
        /// <param name="archive">Archive to load the data from.</param>
        private void LoadPackageItemsFromManifest(TransmissionManifest transmissionManifest, IArchiveExtractorWrapper archive)
        {
            // These sections may be missing from the manifest. Each null check skips the absent
            // section instead of throwing.
            if (transmissionManifest.SystemSnapshot != null)
            {
                IInAdaptor systemSnapshotData = archive.GetByteArrayIn(transmissionManifest.SystemSnapshot.ArchiveFilename);
                // The archive file name is restored from the manifest so that a rebuilt package
                // reuses the names already read.
                AddSystemSnapshotItem(systemSnapshotData).ArchiveFilename = transmissionManifest.SystemSnapshot.ArchiveFilename;
            }

            if (transmissionManifest.FeePaymentRecord != null)
            {
                foreach (WebServiceComms.TransmissionManifestFeePaymentRecord feePaymentRecord in transmissionManifest.FeePaymentRecord)
                {
                    FeePaymentRecItem item = AddFeePaymentRecItem(archive.GetByteArrayIn(feePaymentRecord.ArchiveFilename));
                    item.ArchiveFilename = feePaymentRecord.ArchiveFilename;
                }
            }

            if (transmissionManifest.CheckPrintRecord != null)
            {
                // The single check print record is wrapped in an array to reuse the generic loader
                // that takes a collection.
                _packageItems.CreatePackageItemsFromManifest<WebServiceComms.TransmissionManifestCheckPrintRecord, CheckPrintRecItem>(new[] { transmissionManifest.CheckPrintRecord }, archive);
            }

            // No null check is done here, so the generic loader receives the array as-is even when
            // the section is absent.
            _packageItems.CreatePackageItemsFromManifest<WebServiceComms.TransmissionManifestBankAppUpdate, BankAppUpdateItem>(transmissionManifest.BankAppUpdate, archive);
            _packageItems.CreatePackageItemsFromManifest<WebServiceComms.TransmissionManifestBankAppFix, BankAppFixItem>(transmissionManifest.BankAppFix, archive);

            _packageItems.CreatePackageItemsFromManifest<WebServiceComms.TransmissionManifestMail, MailItem>(transmissionManifest.Mail, archive);
        }

        /// <summary>
        /// Create a new System Snapshot Item to be contained within the transmission bundle
        /// </summary>
        /// <param name="itemParams">Package Item parameters</param>
        /// <returns></returns>
        public SystemSnapshotItem AddSystemSnapshotItem(IPackageItemParams itemParams)
        {
            return AddSystemSnapshotItem(itemParams.ItemData);
        }

        /// <summary>
        /// Create a new System Snapshot Item to be contained within the transmission bundle
        /// </summary>
        public SystemSnapshotItem AddSystemSnapshotItem(IInAdaptor data)
        {
            SystemSnapshotItem item = new SystemSnapshotItem(data);
            _packageItems.Add(item);
            return item;
        }

        /// <summary>
        /// Create a new BankAppUpdateItem to be contained within the transmission bundle
        /// </summary>
        /// <param name="itemParams">Package Item parameters</param>
        /// <returns></returns>
        public BankAppFixItem AddBankAppFixItem(IBankAppItemParams itemParams)
        {
            // Converts the bank character with Bank.ParseId. The check print overload converts it
            // with Bank.ParseAldenoType instead.
            return AddBankAppFixItem(itemParams.ClientBankAppId, Bank.ParseId(itemParams.BankCharacter), itemParams.ItemData);
        }

        /// <summary>
        /// Create a new BankAppUpdateItem to be contained within the transmission bundle
        /// </summary>
        public BankAppFixItem AddBankAppFixItem(string clientBankAppId, Bank bank, IInAdaptor data)
        {
            BankAppFixItem item = new BankAppFixItem(clientBankAppId, bank, data);
            _packageItems.Add(item);
            return item;
        }

        /// <summary>
        /// Create a new BankAppUpdateItem to be contained within the transmission bundle
        /// </summary>
        /// <param name="itemParams">Package Item parameters</param>
        /// <returns></returns>
        public BankAppUpdateItem AddBankAppUpdateItem(IBankAppItemParams itemParams)
        {
            return AddBankAppUpdateItem(itemParams.ClientBankAppId, Bank.ParseId(itemParams.BankCharacter), itemParams.ItemData);
        }

        /// <summary>
        /// Create a new BankAppUpdateItem to be contained within the transmission bundle
        /// </summary>
        public BankAppUpdateItem AddBankAppUpdateItem(string clientBankAppId, Bank bank, IInAdaptor data)
        {
            BankAppUpdateItem item = new BankAppUpdateItem(clientBankAppId, bank, data);
            _packageItems.Add(item);
            return item;
        }

        /// <summary>
        /// Create a new FeePaymentRecItem to be contained within the transmission bundle
        /// </summary>
        /// <param name="itemParams">Package Item parameters</param>
        /// <returns></returns>
        public FeePaymentRecItem AddFeePaymentRecItem(IPackageItemParams itemParams)
        {
            return AddFeePaymentRecItem(itemParams.ItemData);
        }

        /// <summary>
        /// Create a new FeePaymentRecItem to be contained within the transmission bundle
        /// </summary>
        public FeePaymentRecItem AddFeePaymentRecItem(IInAdaptor data)
        {
            FeePaymentRecItem item = new FeePaymentRecItem(data);
            _packageItems.Add(item);
            return item;
        }

        /// <summary>
        /// Create a new CheckPrintRecItem to be contained within the transmission bundle
        /// </summary>
        /// <param name="itemParams">Package Item parameters</param>
        /// <returns></returns>
        public CheckPrintRecItem AddCheckPrintRecItem(ICheckPrintItemParams itemParams)
        {
            return AddCheckPrintRecItem(itemParams.ItemData, Bank.ParseAldenoType(itemParams.BankCharacter));
        }

        /// <summary>
        /// Create a new CheckPrintRecItem to be contained within the transmission bundle
        /// </summary>
        public CheckPrintRecItem AddCheckPrintRecItem(IInAdaptor data, Bank bankName)
        {
            CheckPrintRecItem item = new CheckPrintRecItem(data, bankName);
            _packageItems.Add(item);
            return item;
        }

        /// <summary>
        /// Create a new MailItem to be contained within the transmission bundle
        /// </summary>
        /// <param name="itemParams">Package Item parameters</param>
        /// <returns></returns>
        public MailItem AddMailItem(IMailItemParams itemParams)
        {
            // The params overload always passes an empty recipient list, so any recipient EFINs
            // must be set by calling the other overload.
            return AddMailItem(new string[0], itemParams.ItemData);
        }

        /// <summary>
        /// Create a new MailItem to be contained within the transmission bundle
        /// </summary>
        public MailItem AddMailItem(string[] toEFINS, IInAdaptor data)
        {
            MailItem item = new MailItem(toEFINS, data);
            _packageItems.Add(item);
            return item;
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// This method loads a previously created transmission package into memory for inspection.
        /// </summary>
        /// <param name="packageData">Transmission package exported from a transmission</param>
        public static TransmissionPackage LoadPackage(Stream packageData)
        {
            // Rejects a null or zero-length stream before the zip reader sees it. Length requires
            // a seekable stream.
            if (packageData == null || packageData.Length == 0)
            {
                throw new System.ArgumentException("Cannot pass in null or empty stream", "packageData");
            }

            ZipArchiveExtractorWrapper archive = new ZipArchiveExtractorWrapper(packageData);
            return new TransmissionPackage(archive);
        }

        /// <summary>
        /// AssignFilenames iterates through PackageItems and gives them filenames
        /// </summary>
        private void AssignFilenames()
        {
            // Loose items are named firstl
            int recordCount = 0;
            // Loose items are numbered first and return bundle items continue from the same
            // counter. For example, three loose items take numbers 0 to 2 and the first bundle
            // item takes 3, so names stay unique across the whole archive.
            _packageItems.AssignFilenames(ref recordCount);

            // Now assign return bundle items
            _returnBundles.AssignFilenames(ref recordCount);
        }

        #endregion
        #region public methods
        /// <summary>
        /// This class is used to create the package based on the object.
        /// </summary>
        public void BuildPackage(IOutAdaptor adaptor)
        {
            // Now cascade through all of the sections that are contained within the ereturn and create their manifest code
            AssignFilenames();
            // Filenames must be assigned before the manifest is built, and the manifest before the
            // zip, because each step reads what the previous one set.
            CreateTransmissionManifest();
            CreateZip(adaptor);
        }
        #endregion
    }
}
