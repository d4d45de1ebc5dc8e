/*
 * Builds and reads a zipped transmission package made of a manifest.xml plus the files for its
 * return bundles and package items. To write a package, callers first add bundles and items
 * through the Add methods. BuildPackage then assigns filenames from one counter, package items
 * first and then bundles, and builds a TransmissionManifest from their manifests. It zips the
 * manifest and the files in memory and hands the result to an IOutAdaptor. To read a package,
 * LoadPackage wraps a stream in ZipArchiveExtractorWrapper, which buffers every entry in memory
 * under a case-insensitive name, and the constructor deserializes manifest.xml and rebuilds the
 * fields, bundles and items from it. VersionType is a closed set of static instances with lookups
 * by id, name and data type, and the remaining types are the archive, adaptor and parameter
 * contracts plus a flags enum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.CommonLib;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;
using Sollavo.Aldeno.ArchiveUtils;
using Sollavo.Aldeno.ArchiveUtils.Zip;
using FenteDor.Core;
using WebServiceComms;
using Bank = Sollavo.Taxes.DataModel.Bank;
using Product = Sollavo.Taxes.DataModel.Product;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
    /// <summary>
    /// Represents a container of some number of efiles and their supporting documents.
    /// </summary>
    [Guid("54DB730B-4DC9-40f4-A300-F31C1278044E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class TransmissionPackage
    {
        /// <summary>
        /// Reading (LoadDataFromManifest) and writing (AddManifestToArchive) both use this entry
        /// name, so a package built here can be loaded again only while the two agree.
        /// </summary>
        private const string ManifestName = "manifest.xml";

        /// <summary>
        /// Bundles and items are kept apart because AssignFilenames numbers all items before any
        /// bundle, and CreateZip writes bundle files before item files.
        /// </summary>
        private readonly ReturnBundleList _returnBundles = new ReturnBundleList();
        private readonly PackageItemList _packageItems = new PackageItemList();

        /// <summary>
        /// Set either by a constructor from caller values or from the manifest on load; there are
        /// no setters, so they are fixed once the object exists.
        /// </summary>
        private    string _xmitClientId;
        private    Product _product;
        private    string _productVersion;


        #region Package Fields

        /// <summary>
        /// The id of the client who created this package
        /// </summary>
        public string XmitClientId
        {
            get { return _xmitClientId; }
        }

        /// <summary>
        /// The product type of the files within this package
        /// </summary>
        public Product Product
        {
            get { return _product; }
        }

        /// <summary>
        /// The version of the product/s of the files within this package
        /// </summary>
        public string ProductVersion
        {
            get { return _productVersion; }
        }


        /// <summary>
        /// The efiles within this package. Obsoleted in favor of ReturnBundle.
        /// </summary>
        [Obsolete("Use ReturnBundles instead")]
        public ReadOnlyCollectionEx<ReturnBundle> EfileBundles
        {
            // Each call wraps the same live list in a new read-only view; callers can see added
            // bundles but must use the Add methods to change the list.
            get { return new ReadOnlyCollectionEx<ReturnBundle>(_returnBundles); }
        }

        public ReadOnlyCollectionEx<ReturnBundle> ReturnBundles
        {
            get { return new ReadOnlyCollectionEx<ReturnBundle>(_returnBundles); }
        }

        public ReadOnlyCollectionEx<PackageItem> PackageItems
        {
            get { return new ReadOnlyCollectionEx<PackageItem>(_packageItems); }
        }
        #endregion

        /// <summary>
        /// ProductId is converted through Generated&lt;int, Product&gt;.ParseId before the values
        /// are handed to the three-value constructor.
        /// </summary>
        internal TransmissionPackage(IPackageParams packageParam)
            : this(packageParam.XmitClientId, Generated<int, Product>.ParseId(packageParam.ProductId), packageParam.ProductVersion)
        {
        }

        /// <summary>
        /// Values are stored exactly as given; nothing is validated until BuildPackage reads them
        /// into the manifest.
        /// </summary>
        internal TransmissionPackage(string xmitClientId,
                                     Product product,
                                     string productVersion)
        {
            _xmitClientId   = xmitClientId;
            _product        = product;
            _productVersion = productVersion;
        }

        #region Constructors
        // Internal because we only want it to be created from the static method LoadPacakge
        internal TransmissionPackage(IArchiveExtractorWrapper archive)
        {
            // Everything in a loaded package (fields, bundles and items) comes from the manifest,
            // so archive entries the manifest does not name are never turned into items.
            LoadDataFromManifest(archive);
        }
        #endregion

        #region DataLoading -- Parse Transmission
        private void LoadDataFromManifest(IArchiveExtractorWrapper archive)
        {
            // GetFileStream throws FileNotFoundException when the archive has no manifest.xml, so
            // loading such an archive fails here before anything else is read.
            Stream manifestFileStream = archive.GetFileStream(ManifestName);
            var ser = new XmlSerializer(typeof(TransmissionManifest));

            // The deserialized manifest is kept in _transmissionManifest until a later
            // BuildPackage replaces it with a freshly built one.
            _transmissionManifest = (TransmissionManifest) ser.Deserialize(manifestFileStream);

            // Fields are read first, then bundles, then package items; the item order set below
            // decides the filenames they receive if the package is rebuilt.
            LoadPrivateFieldsFromManifest(_transmissionManifest);
            _returnBundles.CreateBundlesFromManifest(_transmissionManifest.ReturnBundle, archive);
            LoadPackageItemsFromManifest(_transmissionManifest, archive);
        }

        private void LoadPrivateFieldsFromManifest(TransmissionManifest manifest)
        {
            // On load the product is parsed by name, while the parameter constructor parses it by
            // id; CreateTransmissionManifest writes Product.Name, which keeps the name round trip
            // consistent.
            _product        = GeneratedNameDesc<int, Product>.ParseName(manifest.Product);
            _productVersion = manifest.ProductVersion;
            _xmitClientId   = manifest.XmitClientId;
        }

        #region PackageItem methods
        [Obsolete("Use AddReturnBundle instead")]
        public ReturnBundle AddEfileBundle(string taxpayerTin,
                                           string taxpayerName,
                                           string clientReturnId,
                                           string taxYear)
        {
            // The taxpayerName argument is passed on as clientReturnName.
            return AddReturnBundle(taxpayerTin, taxpayerName, clientReturnId, taxYear);
        }
        [Obsolete("Use AddReturnBundle instead")]
        public ReturnBundle AddEfileBundle(IReturnBundleParams returnBundleParams)
        {
            // The obsolete params overload maps ClientReturnName the same way as the current one.
            return AddReturnBundle(returnBundleParams.TaxpayerTin, returnBundleParams.ClientReturnName,
                                   returnBundleParams.ClientReturnId, returnBundleParams.TaxYear);
        }
        public ReturnBundle AddReturnBundle(string taxpayerTin,
                                            string clientReturnName,
                                            string clientReturnId,
                                            string taxYear)
        {
            // The bundle is appended with no duplicate check, so adding the same clientReturnId
            // twice yields two bundles in the manifest.
            var returnBundleItem =
                new ReturnBundle(taxpayerTin, clientReturnName, clientReturnId, taxYear);
            _returnBundles.Add(returnBundleItem);
            return returnBundleItem;
        }

        public ReturnBundle AddReturnBundle(IReturnBundleParams returnBundleParams)
        {
            return AddReturnBundle(returnBundleParams.TaxpayerTin, returnBundleParams.ClientReturnName,
                                   returnBundleParams.ClientReturnId, returnBundleParams.TaxYear);
        }


        #endregion

        private void LoadPackageItemsFromManifest(TransmissionManifest transmissionManifest,
                                                  IArchiveExtractorWrapper      archive)
        {
            // The manifest holds at most one system snapshot; its bytes are read from the named
            // entry and the same ArchiveFilename is copied back onto the new item.
            if (transmissionManifest.SystemSnapshot != null)
            {
                this.AddSystemSnapshotItem(archive.GetByteArrayIn(transmissionManifest.SystemSnapshot.ArchiveFilename)).ArchiveFilename = transmissionManifest.SystemSnapshot.ArchiveFilename;
            }
            if (transmissionManifest.FeePaymentRecord != null)
            {
                // Each fee payment record becomes its own item, and its archive filename is
                // restored after the item is created.
                foreach (var feePaymentRecord in transmissionManifest.FeePaymentRecord)
                {
                    var feePaymentRecItem = this.AddFeePaymentRecItem(archive.GetByteArrayIn(feePaymentRecord.ArchiveFilename));
                    feePaymentRecItem.ArchiveFilename = feePaymentRecord.ArchiveFilename;
                }
            }
            
            if (transmissionManifest.CheckPrintRecord != null)
            {
                // CheckPrintRecord is a single element in the manifest, so it is wrapped in a
                // one-element array to reuse the generic loader.
                _packageItems.CreatePackageItemsFromManifest<TransmissionManifestCheckPrintRecord, CheckPrintRecItem>(new[] {transmissionManifest.CheckPrintRecord}, archive);
            }

            // These four manifest arrays go to the generic loader directly, without the null
            // checks used for the snapshot and check print record above.
            _packageItems.CreatePackageItemsFromManifest<TransmissionManifestBankAppUpdate, BankAppUpdateItem>(transmissionManifest.BankAppUpdate, archive);
            _packageItems.CreatePackageItemsFromManifest<TransmissionManifestBankAppFix, BankAppFixItem>(transmissionManifest.BankAppFix, archive);
            _packageItems.CreatePackageItemsFromManifest<TransmissionManifestMail, MailItem>(transmissionManifest.Mail, archive);
            _packageItems.CreatePackageItemsFromManifest<TransmissionManifestMiscellaneousFile, MiscellaneousFileItem>(transmissionManifest.MiscellaneousFile, archive);
        }

        /// <summary>
        /// Adds the system snapshot to the package.
        /// </summary>
        /// <param name="itemParams"></param>
        /// <returns></returns>
        public SystemSnapshotItem AddSystemSnapshotItem(IPackageItemParams itemParams)
        {
            return AddSystemSnapshotItem(itemParams.ItemData);
        }

        /// <summary>
        /// Adds the system snapshot to the package.
        /// </summary>
        /// <param name="data">The a ByteArrayIn container holding the data for the SystemSnapshot.</param>
        /// <returns></returns>
        public SystemSnapshotItem AddSystemSnapshotItem(IInAdaptor data)
        {
            // No check for an existing snapshot; a second one is stored as well, but
            // CreateTransmissionManifest writes only the first through GetFirstBundleItemManifest.
            var systemSnapshotItem = new SystemSnapshotItem(data);
            _packageItems.Add(systemSnapshotItem);
            return systemSnapshotItem;
        }

        /// <summary>
        /// Adds a Bank Application Fix item to the transmission data.
        /// </summary>
        /// <param name="itemParams"></param>
        /// <returns></returns>
        public BankAppFixItem AddBankAppFixItem(IBankAppItemParams itemParams)
        {
            // The bank is taken from BankCharacter through Generated<string, Bank>.ParseId.
            return AddBankAppFixItem(itemParams.ClientBankAppId, Generated<string, Bank>.ParseId(itemParams.BankCharacter),
                                     itemParams.ItemData);
        }

        /// <summary>
        /// Adds a Bank Application Fix item to the transmission data.
        /// </summary>
        /// <param name="clientBankAppId">Client specified identifier for this Bank App. This is not required, but can be used by the client
        /// when retrieving the generated bank applications, because they can specify a fully-qualified path in which to
        /// write the file.</param>
        /// <param name="bank"></param>
        /// <param name="data">The ByteArrayIn container that holds the Bank Application data.</param>
        /// <returns></returns>
        public BankAppFixItem AddBankAppFixItem(string clientBankAppId, Bank bank, IInAdaptor data)
        {
            var bankApp = new BankAppFixItem(clientBankAppId, bank, data);
            // Returned item is the one held in the list, so changes the caller makes to it show up
            // when the package is built.
            _packageItems.Add(bankApp);
            return bankApp;
        }

        /// <summary>
        /// Adds a Bank Application Update item to the transmission data.
        /// </summary>
        /// <param name="itemParams"></param>
        /// <returns></returns>
        public BankAppUpdateItem AddBankAppUpdateItem(IBankAppItemParams itemParams)
        {
            // Same BankCharacter parsing as the fix item, leading to an update item instead.
            return AddBankAppUpdateItem(itemParams.ClientBankAppId, Generated<string, Bank>.ParseId(itemParams.BankCharacter),
                                        itemParams.ItemData);
        }

        /// <summary>
        /// Adds a Bank Application Update item to the transmission data.
        /// </summary>
        /// <param name="clientBankAppId"></param>
        /// <param name="bank"></param>
        /// <param name="data"></param>
        public BankAppUpdateItem AddBankAppUpdateItem(string clientBankAppId, Bank bank, IInAdaptor data)
        {
            var bankApp = new BankAppUpdateItem(clientBankAppId, bank, data);
            _packageItems.Add(bankApp);
            return bankApp;
        }

        /// <summary>
        /// Adds the fee payment records to the package.
        /// </summary>
        public FeePaymentRecItem AddFeePaymentRecItem(IPackageItemParams itemParams)
        {
            return AddFeePaymentRecItem(itemParams.ItemData);
        }

        /// <summary>
        /// Adds the fee payment records to the package.
        /// </summary>
        /// <param name="data">The ByteArrayIn container which includes the package data.</param>
        /// <returns></returns>
        public FeePaymentRecItem AddFeePaymentRecItem(IInAdaptor data)
        {
            var feePaymentRecItem = new FeePaymentRecItem(data);
            _packageItems.Add(feePaymentRecItem);
            return feePaymentRecItem;
        }

        /// <summary>
        /// Adds the check print records to the package.
        /// </summary>
        /// <param name="itemParams"></param>
        /// <returns></returns>
        public CheckPrintRecItem AddCheckPrintRecItem(ICheckPrintItemParams itemParams)
        {
            // Unlike the bank app methods, BankCharacter is parsed here with ParseAldenoType
            // rather than ParseId.
            return AddCheckPrintRecItem(itemParams.ItemData, GeneratedNameDescAldenoType<string, Bank>.ParseAldenoType(itemParams.BankCharacter));
        }

        /// <summary>
        /// Adds the check print records to the package.
        /// </summary>
        /// <param name="data">The ByteArrayIn container which includes the package data.</param>
        /// <param name="bankName">The name of the bank corresponding to this CheckPrintRec item.</param>
        /// <returns></returns>
        public CheckPrintRecItem AddCheckPrintRecItem(IInAdaptor data, Bank bankName)
        {
            // Like the snapshot, several check print items can be added but only the first is
            // written into the manifest.
            var checkPrintRecItem = new CheckPrintRecItem(data, bankName);
            _packageItems.Add(checkPrintRecItem);
            return checkPrintRecItem;
        }
        /// <summary>
        /// Adds a miscellaneous file.
        /// </summary>
        /// <param name="itemParams"></param>
        /// <returns></returns>
        public MiscellaneousFileItem AddMiscFileItem(IMiscellaneousFileItemParams itemParams)
        {
            // Only a params overload exists for miscellaneous files; the item is built straight
            // from ItemData.
            var item = new MiscellaneousFileItem(itemParams.ItemData);

            _packageItems.Add(item);
            return item;
        }
        /// <summary>
        /// Adds a mail item.
        /// </summary>
        /// <param name="itemParams"></param>
        /// <returns></returns>
        public MailItem AddMailItem(IMailItemParams itemParams)
        {
            // The params path passes an empty toEFINS array, so mail items added this way carry no
            // recipients.
            return AddMailItem(new string[0],itemParams.ItemData);
        }

        /// <summary>
        /// Adds a mail item.
        /// </summary>
        /// <param name="toEFINS"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public MailItem AddMailItem(string[] toEFINS, IInAdaptor data)
        {
            var mailItem = new MailItem(toEFINS,data);

            _packageItems.Add(mailItem);
            return mailItem;
        }
        #endregion

        #region Static Methods
        public static TransmissionPackage LoadPackage(Stream packageData)
        {
            // Null or zero-length streams are rejected before any zip parsing is attempted.
            if (packageData == null || packageData.Length == 0)
            {
                throw new ArgumentException("Cannot pass in null or empty stream", "packageData");
            }

            // The extractor reads every entry into memory in its constructor, so the whole archive
            // is buffered before the manifest is parsed.
            var archive = new ZipArchiveExtractorWrapper(packageData);
            return new TransmissionPackage(archive);
        }
        #endregion
        private void AssignFilenames()
        {
            // One counter is passed by ref through both lists, so bundle numbering continues where
            // item numbering stopped; if the items leave it at 3, the bundles start from 3.
            var fileId = 0;

            _packageItems.AssignFilenames(ref fileId);
            _returnBundles.AssignFilenames(ref fileId);
        }

        /// <summary>
        /// Build the data package so it can be sent somewhere. Calls the static serialization methods on the associated
        /// classes.
        /// </summary>
        /// <param name="adaptor">The out adaptor whose <IOutAdaptor.WriteToAdaptor></IOutAdaptor.WriteToAdaptor> method will be called when
        /// it's time to output the data.</param>
        public void BuildPackage(IOutAdaptor adaptor)
        {
            // The order matters: filenames must exist before the manifest is built because its
            // entries carry ArchiveFilename, and the manifest must exist before CreateZip
            // serializes it. Each call restarts numbering at zero and rebuilds the manifest.
            AssignFilenames();
            CreateTransmissionManifest();
            CreateZip(adaptor);
        }

        private void CreateZip(IOutAdaptor adaptor)
        {
            // The archive is built entirely in memory, with the manifest first, then the bundle
            // files, then the package item files.
            var packageZipFileWrapper = new ZipArchiveBuilderWrapper();
            AddManifestToArchive(packageZipFileWrapper);
            _returnBundles.AddFilesToArchive(packageZipFileWrapper);
            _packageItems.BuildArchive(packageZipFileWrapper);

            // ToStream closes the zip and rewinds its MemoryStream, which is handed to the
            // adaptor; the wrapper is not disposed here, so the stream stays open for the adaptor.
            adaptor.WriteToAdaptor(packageZipFileWrapper.ToStream());
        }

        private void AddManifestToArchive(IArchiveBuilderWrapper archive)
        {   
            // The manifest is serialized as UTF-8 without a byte order mark, as set by
            // UTF8Encoding(false).
            var manifestStream = new MemoryStream();
            // The serializer is built from the manifest's runtime type.
            var ser = new XmlSerializer(_transmissionManifest.GetType());
            var writer = new XmlTextWriter(manifestStream, new UTF8Encoding(false));
            ser.Serialize(writer, _transmissionManifest);
            archive.Add(ManifestName, manifestStream);
        }

        /// <summary>
        /// Filled either by LoadDataFromManifest or by CreateTransmissionManifest; for a package
        /// made through the parameter constructors it stays null until BuildPackage runs.
        /// </summary>
        private TransmissionManifest _transmissionManifest;
        private void CreateTransmissionManifest()
        {
            _transmissionManifest = null;

            _transmissionManifest = new TransmissionManifest();

            // The product is written by name, which is what LoadPrivateFieldsFromManifest parses
            // back.
            _transmissionManifest.Product        = Product.Name;
            _transmissionManifest.XmitClientId   = XmitClientId;
            _transmissionManifest.ProductVersion = ProductVersion;

            _transmissionManifest.BankAppFix         = _packageItems.GetAllBundleItemManifests<TransmissionManifestBankAppFix, BankAppFixItem>();
            _transmissionManifest.BankAppUpdate      = _packageItems.GetAllBundleItemManifests<TransmissionManifestBankAppUpdate, BankAppUpdateItem>();
            // CheckPrintRecord and SystemSnapshot hold one entry each, so only the first item of
            // each of those types reaches the manifest.
            _transmissionManifest.CheckPrintRecord   = _packageItems.GetFirstBundleItemManifest<TransmissionManifestCheckPrintRecord, CheckPrintRecItem>();
            _transmissionManifest.FeePaymentRecord   = _packageItems.GetAllBundleItemManifests<TransmissionManifestFeePaymentRecord, FeePaymentRecItem>();
            _transmissionManifest.SystemSnapshot     = _packageItems.GetFirstBundleItemManifest<TransmissionManifestSystemSnapshot,SystemSnapshotItem>();
            // Bundles are converted through ToReturnBundleArray, while the items above come from
            // their own manifest accessors.
            _transmissionManifest.ReturnBundle       = _returnBundles.ToReturnBundleArray();
            _transmissionManifest.Mail               = _packageItems.GetAllBundleItemManifests<TransmissionManifestMail, MailItem>();
            _transmissionManifest.MiscellaneousFile  = _packageItems.GetAllBundleItemManifests<TransmissionManifestMiscellaneousFile, MiscellaneousFileItem>();
        }
    }
}

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
    /// <summary>
    /// Represents a description of a Type of data.
    /// Closed hierarchy.
    /// </summary>
    [Guid("b184cbe0-1057-4ace-8807-38a2bc56b7b8")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class VersionType
    {
        /// <summary>
        /// Assigned once in the constructor and exposed only through getters, so instances cannot
        /// be changed from outside.
        /// </summary>
        protected int    _id;
        protected string _name;
        protected string _description;
        protected VersionDataType _aldenoType;

        /// <summary>
        /// The constructor is protected, so outside code cannot create new values; the static
        /// fields below are the instances the lookups are built from.
        /// </summary>
        protected VersionType(int  id,
                              string name, string description,
                              VersionDataType aldenoType)
        {
            this._id = id;
            this._name = name;
            this._description = description;
            this._aldenoType = aldenoType;
        }

        /// <summary>
        /// Unknown, with id 0, is the fallback that every Parse method returns when its lookup
        /// misses.
        /// </summary>
        public static readonly VersionType Unknown = new VersionType(0, "Unknown", "Invalid or Unknown Type", VersionDataType.None );

        /// <summary>
        /// Null is an alias for Unknown
        /// </summary>
        public static readonly VersionType Null = Unknown;

        /// <summary>
        /// Ids 1 to 3 and the names are unique, so lookups by id and by name are unambiguous.
        /// </summary>
        public static readonly VersionType Form        = new VersionType(1, "Form",        "Tax From",         VersionDataType.Form       );
        public static readonly VersionType File        = new VersionType(2, "File",        "File Version",     VersionDataType.None       );
        public static readonly VersionType EfileEngine = new VersionType(3, "EfileEngine", "Efile Engine Version", VersionDataType.EfileEngine);

        private static IDictionary<int,    VersionType> _lookupById;
        private static IDictionary<string, VersionType> _lookupByName;
        private static IDictionary<VersionDataType, VersionType> _lookupByAldenoType;

        /// <summary>
        /// Static field initializers run before this body, so Unknown, Null, Form, File and
        /// EfileEngine are all assigned when the lookups are created.
        /// </summary>
        static VersionType()
        {
            _lookupById    = StaticFieldLookupGenerator.CreateLookup<int, VersionType> (p => p.Id);
            // Names are compared ordinally and case-sensitively, so "form" does not find Form and
            // parses to Null.
            _lookupByName  = StaticFieldLookupGenerator.CreateLookup<string, VersionType>(p => p.Name, StringComparer.Ordinal);
            // Unknown and File both have the AldenoType None. Which of them a lookup by None returns
            // depends on how CreateLookup handles duplicate keys.
            _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<VersionDataType, VersionType>(p => p.AldenoType );
        }

        public int Id
        {
            get { return this._id; }
        }

        public string Name
        {
            get { return this._name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public VersionDataType AldenoType
        {
            get { return _aldenoType; }
        }

        public static IDictionary<int,VersionType> LookupById
        {
            get { return _lookupById; }
        }

        /// <summary>
        /// For example, ParseId(2) returns File and ParseId(7) returns Null, which is the same
        /// object as Unknown.
        /// </summary>
        public static VersionType ParseId(int idValue)
        {
            VersionType type;
            if (_lookupById.TryGetValue(idValue, out type))
            {
                return type;
            }

            return Null;
        }

        public static VersionType ParseName(string name)
        {
            VersionType type;
            if (_lookupByName.TryGetValue(name, out type))
            {
                return type;
            }
            return Null;
        }
        /// <summary>
        /// With no match for the given data type, the result is Null.
        /// </summary>
        public static VersionType ParseAldenoType(VersionDataType type)
        {
            VersionType v;
            if (_lookupByAldenoType.TryGetValue(type, out v))
            {
                return v;
            }
            return Null;
        }

        /// <summary>
        /// Converts to the Id, which requires a non-null reference.
        /// </summary>
        public static implicit operator int(VersionType type)
        {
            return type.Id;
        }
        
        /// <summary>
        /// This conversion always yields an instance and never null: VersionType v = 5 gives
        /// Unknown.
        /// </summary>
        public static implicit operator VersionType(int id)
        {
            return ParseId(id);
        }

        /// <summary>
        /// Equality compares names, not references. Two nulls are equal and one null is unequal,
        /// and because Null is Unknown, Unknown == VersionType.Null is true.
        /// </summary>
        public static bool operator == (VersionType x, VersionType y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
            {
                return true;
            }
            if (!ReferenceEquals(x, null) && ReferenceEquals(y, null))
            {
                return false;
            }
            if (ReferenceEquals(x, null) && !ReferenceEquals(y, null))
            {
                return false;
            }
            return x.Name == y.Name;
        }

        public static bool operator != (VersionType x, VersionType y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a VersionType, including null, is unequal; otherwise the
            // check falls through to the name-based operator.
            return obj is VersionType && this == (VersionType) obj;
        }

        public override int GetHashCode()
        {
            // Hashing by name keeps hash codes consistent with name-based equality.
            return _name.GetHashCode();
        }
        public override string ToString()
        {
            return Name;
        }
    }
}

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Archive
{
    /// <summary>
    /// Wraps a Utilities.Archiver.Zip.ArchiveBuilderZip in such a way that we can do in-memory
    /// manipulations on the archive.
    /// </summary>
    internal class ZipArchiveBuilderWrapper : IArchiveBuilderWrapper, IDisposable
    {
        /// <summary>
        /// The zip is written into _zipStream; both are created together and live as long as the
        /// wrapper.
        /// </summary>
        private readonly ArchiveBuilderZip _zipArchive;
        private readonly MemoryStream _zipStream;

        /// <summary>
        /// Lets ToBytes and ToStream be called in any order and any number of times while closing
        /// the zip only once.
        /// </summary>
        private bool _closed = false;
        internal ZipArchiveBuilderWrapper()
        {
            _zipStream = new MemoryStream();
            _zipArchive = new ArchiveBuilderZip(_zipStream);
        }

        public void Add(string filename, Stream stream)
        {
            _zipArchive.Add(filename, stream);
        }

        public void Add(string filename, byte[] bytes)
        {
            // A byte array is wrapped in a MemoryStream so both overloads go through the same zip
            // Add call.
            _zipArchive.Add(filename, new MemoryStream(bytes));
        }

        public byte[] ToBytes()
        {
            // The zip is closed first so the stream holds a complete archive before it is copied.
            CloseZipArchive();

            var retVal = new byte[_zipStream.Length];
            _zipStream.Position = 0;
            // The whole stream is read into an array sized to its length, after rewinding to the
            // start.
            _zipStream.Read(retVal, 0, (int) _zipStream.Length);

            return retVal;
        }

        private void CloseZipArchive()
        {
            if (!_closed)
            {
                _zipArchive.Close();
                _closed = true;
            }
        }
        public Stream ToStream()
        {
            CloseZipArchive();

            // This returns the internal stream itself, rewound; disposing the wrapper disposes the
            // stream that callers hold.
            _zipStream.Position = 0;
            return _zipStream;
        }

        public void Dispose()
        {
            // Only the memory stream is disposed; _zipArchive is closed through CloseZipArchive
            // instead.
            _zipStream.Dispose();
        }
    }
}

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Archive
{
    /// <summary>
    /// Dumb wrapper for ZipArchive.
    /// Nothing here but grocery lists for Adaptors.InputAdaptors.
    /// </summary>
    internal class ZipArchiveExtractorWrapper : IArchiveExtractorWrapper
    {
        /// <summary>
        /// Keys are compared case-insensitively under the current culture, so "Manifest.xml" finds
        /// "manifest.xml"; two entries differing only in case make Add throw ArgumentException.
        /// </summary>
        private readonly Dictionary<string, MemoryStream> _entryDictionary =
            new Dictionary<string, MemoryStream>(StringComparer.CurrentCultureIgnoreCase );

        /// <summary>
        /// Wraps a Stream that is formatted as a zip file.
        /// </summary>
        /// <param name="archiveStream">Archive stream.</param>
        internal ZipArchiveExtractorWrapper(Stream archiveStream)
        {
            var archive = new ArchiveEntryCollectionZip {Archive = archiveStream};
            // Every entry is read in full into its own MemoryStream at construction, so lookups
            // later never touch the source stream.
            foreach (ArchiveEntry entry in archive)
            {
                // Only directory entries ending in one of these four folder names are skipped;
                // every other entry, including other directories, is read and stored under its
                // full name.
                if (entry.IsDirectory && (entry.Name.EndsWith("xml/") || entry.Name.EndsWith("manifest/") ||
                                          entry.Name.EndsWith("irs/") || entry.Name.EndsWith("attachment/")))
                {
                }
                else
                {
                    var ms = new MemoryStream();
                    entry.Read(ms);
                    // Dictionary.Add throws ArgumentException on a duplicate name, which aborts
                    // the whole load.
                    _entryDictionary.Add(entry.Name, ms);
                }
            }
        }

        public byte[] GetFileBytes(string filename)
        {
            // GetFileStream hands back the stored stream already rewound, so the array receives
            // the entry from its first byte.
            using (var ms = GetFileStream(filename))
            {
                var retVal = new byte[ms.Length];
                ms.Read(retVal, 0, (int) ms.Length);
                return retVal;
            }
        }

        public ByteArrayIn GetByteArrayIn(string filename)
        {
            // Used by LoadPackageItemsFromManifest to turn named entries into item data.
            return InOutAdaptorFactory.CreateByteArrayIn(GetFileBytes(filename));
        }

        public Stream GetFileStream(string filename)
        {
            try
            {
                // Each call rewinds and returns the same stored stream, so callers share one
                // position per entry.
                MemoryStream value = _entryDictionary[filename];
                value.Position = 0;
                return value;
            }
            catch (Exception e)
            {
                throw new FileNotFoundException(string.Format("File not found in archive: {0}", filename), e);
            }
        }
    }
}

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [Guid("953A8E4E-041B-49f5-9F83-FF53BD282E21")]
    [ComVisible(true)]
    public interface IOutAdaptor
    {
        /// <summary>
        /// BuildPackage passes the finished archive here as a stream positioned at its start.
        /// </summary>
        void WriteToAdaptor(Stream input);
    }
}

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Archive
{
    /// <summary>
    /// Builder side used by TransmissionPackage.CreateZip and implemented by
    /// ZipArchiveBuilderWrapper; ToBytes and ToStream finish the archive.
    /// </summary>
    internal interface IArchiveBuilderWrapper
    {
        void Add(string filename, Stream stream);
        void Add(string filename, byte[] bytes);
        
        byte[] ToBytes();
        Stream ToStream();
    }

	/// <summary>
	/// Reader side used while loading a package and implemented by ZipArchiveExtractorWrapper,
	/// where each method looks entries up by the names used in the manifest.
	/// </summary>
	public interface IArchiveExtractorWrapper   
    {
        byte[] GetFileBytes(string filename);
        Stream GetFileStream(string filename);
        ByteArrayIn GetByteArrayIn(string filename);
    }
}

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.CommonLib
{
    /// <summary>
    /// Values are distinct powers of two so they combine: Bank | FeeCollect is 5, and 0 means no
    /// flag is set.
    /// </summary>
    [Flags]
    public enum DisclosureFlags
    {
        NoDisclosureFlagsSet      = 0,
        Bank                      = 1,
        AuditShield               = 2,
        FeeCollect                = 4,
        RegionalOffice            = 8
    }
}

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [Guid("08B8C43C-185B-43a6-AE0D-9B4E1B06F333")]
    [ComVisible(true)]
    public interface IAttachmentItemParams
    {
        string Name { get; }
        IInAdaptor ItemData { get; }
    }

    /// <summary>
    /// BankCharacter is parsed into a Bank by AddBankAppFixItem and AddBankAppUpdateItem through
    /// ParseId.
    /// </summary>
    [Guid("A48050B9-C690-4b96-8021-DC515BCDC02E")]
    [ComVisible(true)]
    public interface IBankAppItemParams
    {
        string ClientBankAppId { get; }
        string BankCharacter { get; }
        IInAdaptor ItemData { get; }
    }

    /// <summary>
    /// Here BankCharacter is parsed by AddCheckPrintRecItem through ParseAldenoType, not ParseId.
    /// </summary>
    [Guid("C0DD5FFB-81C1-4255-A2A6-669D570B34F8")]
    [ComVisible(true)]
    public interface ICheckPrintItemParams
    {
        string BankCharacter { get; }
        IInAdaptor ItemData { get; }
    }
}
