/*
 * Holds the items that make up one tax return in a transmission package, together with the
 * return's identifying data: TIN, client ID and name, tax year, filing status, processing
 * directive and disclosures. Going out, callers append items through the public Add methods,
 * AssignFileNames numbers them with a counter passed in by reference, ToBundleManifest writes the
 * metadata and item manifests, and BuildArchive hands the same list to the archive builder. Coming
 * in, SetDataManifest copies metadata from a manifest record and rebuilds each item from bytes
 * read out of the archive. The item list is the state both paths share, and its order is the order
 * AssignFileNames visits items. The class is exposed to COM, and some members, such as the
 * string-based SetProcessingDirective and a TaxpayerName that returns null, serve those callers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.CommonLib;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using Sollavo.Taxes.DataModel;
using WebServiceComms;
using System.Linq;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    /// <summary>
    /// Treat as a bundle of items (PackageItem), a return and its supporting items.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("d250f670-8f1e-4444-8bbc-e817fdda385b")]
    public class ReturnBundle
    {
        /// <summary>
        /// Every item of the bundle in insertion order; attachments, bank app and leads data are
        /// held inside their own efile item, not in this list.
        /// </summary>
        private PackageItemList returnBundleItems = new PackageItemList();

        private string _clientReturnId;
        /// <summary>
        /// These defaults hold until a caller or an incoming manifest sets them: a manifest whose
        /// ProcessingDirectiveSpecified is false leaves Live in place, and one with a null
        /// FilingStatus leaves Unknown.
        /// </summary>
        private ProcessingDirective _processingDirective = ProcessingDirective.Live;
        private FilingStatus _filingStatus = FilingStatus.Unknown;
        /// <summary>
        /// Created with the bundle so that ToBundleManifest and SetDataManifest, which both call
        /// into Disclosures, have an object to work on from the start.
        /// </summary>
        private PackageDisclosures _disclosures = new PackageDisclosures();

        /// <summary>
        /// Leaves TIN, tax year and client return ID null; SetDataManifest fills them from a
        /// manifest.
        /// </summary>
        internal ReturnBundle()
        {
        }

        internal ReturnBundle(string taxpayerTin, string clientReturnName, string clientReturnId, string taxYear)
        {
            // Runs before any property is set, so a rejected TIN means no bundle is created.
            ValidateParams(taxpayerTin, clientReturnName, clientReturnId, taxYear);
            TaxpayerTin = taxpayerTin;
            ClientReturnName = clientReturnName;
            _clientReturnId = clientReturnId;
            TaxYear = taxYear;
        }

        /// <summary>
        /// The same counter is passed by reference to each item's SetFilename, so whatever one item
        /// does to it carries into the next item and back to the caller.
        /// </summary>
        internal void AssignFileNames(ref int count)
        {
            foreach (var item in returnBundleItems)
            {
                item.SetFilename(ref count);
            }
        }

        /// <summary>
        /// Only the TIN is checked; the name, client return ID and tax year are accepted as given,
        /// including null. For example "123456789" passes, while null, "12345678" (8 digits) and
        /// "12-3456789" throw ArgumentException.
        /// </summary>
        private static void ValidateParams(string taxpayerTin, string taxpayerName, string clientReturnId, string taxYear)
        {
            if (taxpayerTin == null || !Regex.IsMatch(taxpayerTin, @"^\d{9}$"))
            {
                throw new ArgumentException("Taxpayer TIN must be 9 numeric characters");
            }
        }

        /// <summary>
        /// Gets a read-only collection of all return bundle items.
        /// </summary>
        public ReadOnlyCollectionEx<PackageItem> ReturnBundleItems
        {
            get
            {
                // Builds a new ReadOnlyCollectionEx from the internal list on every get; items are
                // added only through this class's Add methods.
                return new ReadOnlyCollectionEx<PackageItem>(returnBundleItems);
            }
        }

        /// <summary>
        /// Gets a collection of all items of a certain type.  The type must be derived from PackageItem.
        /// </summary>
        /// <typeparam name="TJ">Type must be derived from Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.PackageItem.</typeparam>
        [Obsolete("Use the ReadOnlyCollectionEx.GetAllItemsOfType instead")]
        public ReadOnlyCollectionEx<PackageItem> ReturnBundleItemsByType<TJ>()
        {
            // The is test with an unconstrained TJ also matches subclasses and interfaces: TJ =
            // PackageItem returns every item, and a type no item has yields an empty collection.
            return new ReadOnlyCollectionEx<PackageItem>(returnBundleItems.FindAll((item) => item is TJ));
        }

        /// <summary>
        /// Gets the taxpayer TIN read-only.
        /// </summary>
        public string TaxpayerTin
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a dummy name for the taxpayer, no longer used.
        /// </summary>
        [Obsolete]
        public string TaxpayerName
        {   //this is here for vbscript legacy reasons so there is no null ref exceptions
            get
            {
                // Always null, so legacy script callers reading this property get a value instead
                // of an exception.
                return null;
            }
        }

        /// <summary>
        /// Gets the client specified ID for this return.
        /// </summary>
        public string ClientReturnId
        {
            get
            {
                return _clientReturnId;
            }
        }

        /// <summary>
        /// Gets or sets an optional value the client can specify for this return.
        /// </summary>
        public string ClientReturnName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the processing directive.
        /// </summary>
        public ProcessingDirective ProcessingDirective
        {
            get { return _processingDirective; }
            set { _processingDirective = value; }
        }

        /// <summary>
        /// Sets the processing directive.
        /// </summary>
        [Obsolete("Use for COM compatibility, otherwise use ProcessingDirective property")]
        public void SetProcessingDirective(string procDir)
        {
            // ParseName reports an unrecognised string by returning ProcessingDirective.Null,
            // which is turned into an ArgumentException here, leaving the current directive
            // unchanged.
            ProcessingDirective directive = ProcessingDirective.ParseName(procDir);
            if (directive == ProcessingDirective.Null)
            {
                throw new ArgumentException(string.Format("Invalid processing directive string ({0}).", procDir));
            }
            ProcessingDirective = directive;
        }

        /// <summary>
        /// Gets the tax year read-only.
        /// </summary>
        public string TaxYear
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets filing status.
        /// </summary>
        public FilingStatus FilingStatus
        {
            get { return _filingStatus; }
            set { _filingStatus = value; }
        }

        /// <summary>
        /// Gets or sets disclosures.
        /// </summary>
        public PackageDisclosures Disclosures
        {
            get { return _disclosures; }
            set { _disclosures = value; }
        }

        /// <summary>
        /// The manifest has a single slot each for the DBUpdate, return export and JFile items but
        /// an array for efile items, so a bundle holding two JFileItems can carry only one of them
        /// in its manifest.
        /// </summary>
        internal TransmissionManifestReturnBundle ToBundleManifest()
        {
            var manifestBundle = new TransmissionManifestReturnBundle();
            PopulateBundleManifest(manifestBundle);

            manifestBundle.DBUpdate = returnBundleItems.GetFirstBundleItemManifest<TransmissionManifestReturnBundleDBUpdate, DBUpdateItem>();
            // Attachments, bank app and leads data come back out of these efile manifests when
            // AddEFileItems rebuilds the bundle.
            manifestBundle.EFile = returnBundleItems.GetAllBundleItemManifests<TransmissionManifestReturnBundleEFile, EfileItem>();
            manifestBundle.ReturnExport = returnBundleItems.GetFirstBundleItemManifest<TransmissionManifestReturnBundleReturnExport, TaxReturnItem>();
            manifestBundle.JFile = returnBundleItems.GetFirstBundleItemManifest<TransmissionManifestReturnBundleJFile, JFileItem>();

            // Becomes the DisclosureFlags entry that SetDataManifest later hands back to
            // Disclosures.SetDisclosures.
            manifestBundle.DisclosureFlags = Disclosures.ToReturnBundleItemManifest();

            return manifestBundle;
        }

        /// <summary>
        /// Passes the whole item list, in insertion order, to the archive builder; the bundle
        /// writes nothing of its own to the archive.
        /// </summary>
        internal void BuildArchive(IArchiveBuilderWrapper archive)
        {
            returnBundleItems.BuildArchive(archive);
        }

        private void PopulateBundleManifest(TransmissionManifestReturnBundle bundleManifest)
        {
            bundleManifest.ClientReturnId = this.ClientReturnId;
            bundleManifest.ClientReturnName = this.ClientReturnName;
            // Written by its Aldeno name; the reading side parses it back only when the manifest
            // value is non-null.
            bundleManifest.FilingStatus = this.FilingStatus.AldenoName;
            // Flagged as specified on every write, so SetPrivateFields on the reading side parses
            // this value instead of keeping the Live default.
            bundleManifest.ProcessingDirective = ProcessingDirective.AldenoType;
            bundleManifest.ProcessingDirectiveSpecified = true;
            bundleManifest.TaxYear = this.TaxYear;
            bundleManifest.TIN = this.TaxpayerTin;
        }

        /// <summary>
        /// Fills this bundle from an incoming manifest and archive in three steps, metadata, then
        /// items, then disclosures, and returns the same instance so the call can be chained.
        /// </summary>
        internal ReturnBundle SetDataManifest(TransmissionManifestReturnBundle manifestBundle, IArchiveExtractorWrapper archive)
        {
            SetPrivateFields(manifestBundle);

            CreateBundleItems(manifestBundle, archive);

            Disclosures.SetDisclosures(manifestBundle.DisclosureFlags);

            return this;
        }

        /// <summary>
        /// Rebuilds at most one DBUpdate, JFile and return export item and any number of efile
        /// items, skipping each null section. Items join the list in the order DBUpdate, efiles,
        /// JFile, return export, which is the order AssignFileNames later visits them.
        /// </summary>
        private void CreateBundleItems(TransmissionManifestReturnBundle manifestBundle, IArchiveExtractorWrapper archive)
        {
            if (manifestBundle.DBUpdate != null)
            {
                // The item's data is read from the archive entry named in the manifest, and that
                // same name is then stored on the item.
                var item = AddDBUpdateItem(archive.GetByteArrayIn(manifestBundle.DBUpdate.ArchiveFilename));
                item.ArchiveFilename = manifestBundle.DBUpdate.ArchiveFilename;
            }

            if (manifestBundle.EFile != null)
            {
                AddEFileItems(manifestBundle.EFile, archive);
            }

            if (manifestBundle.JFile != null)
            {
                var item = AddJFileItem(archive.GetByteArrayIn(manifestBundle.JFile.ArchiveFilename));
                item.ArchiveFilename = manifestBundle.JFile.ArchiveFilename;
            }

            if (manifestBundle.ReturnExport != null)
            {
                // The manifest's Filename becomes the return export filename, so an empty one
                // makes AddTaxReturnItem throw and stops the rebuild.
                var item = AddTaxReturnItem(manifestBundle.ReturnExport.Filename, archive.GetByteArrayIn(manifestBundle.ReturnExport.ArchiveFilename));
                item.ArchiveFilename = manifestBundle.ReturnExport.ArchiveFilename;
            }
        }

        /// <summary>
        /// Client ID, name, TIN and tax year are overwritten even when the manifest holds null, and
        /// the TIN does not pass through ValidateParams on this path.
        /// </summary>
        private void SetPrivateFields(TransmissionManifestReturnBundle manifestBundle)
        {
            _clientReturnId = manifestBundle.ClientReturnId;
            ClientReturnName = manifestBundle.ClientReturnName;

            // Will be null unless specifically SET to something
            if (manifestBundle.FilingStatus != null)
            {
                _filingStatus = FilingStatus.ParseAldenoName(manifestBundle.FilingStatus);
            }

            if (manifestBundle.ProcessingDirectiveSpecified)
            {
                _processingDirective = ProcessingDirective.ParseAldenoType(manifestBundle.ProcessingDirective);
            }

            TaxpayerTin = manifestBundle.TIN;
            TaxYear = manifestBundle.TaxYear;
        }

        /// <summary>
        /// Adds a DBUpdateItem to the ReturnBundle.
        /// </summary>
        public DBUpdateItem AddDBUpdateItem(IPackageItemParams dBUpdateParams)
        {
            // Forwards only the params' ItemData; the other overloads that take a params object do
            // the same.
            return AddDBUpdateItem(dBUpdateParams.ItemData);
        }

        /// <summary>
        /// Adds a DBUpdateItem to the ReturnBundle.
        /// </summary>
        public DBUpdateItem AddDBUpdateItem(IInAdaptor data)
        {
            // The new item goes to the end of the list and is also returned so the caller can keep
            // setting its properties.
            var item = new DBUpdateItem(data);
            returnBundleItems.Add(item);
            return item;
        }

        /// <summary>
        /// Appends a DBUpdateItem like AddDBUpdateItem does, but returns nothing.
        /// </summary>
        internal void AddDBUpdate(string filename, IInAdaptor data)
        {
            var newBundleItem = new DBUpdateItem(data);
            returnBundleItems.Add(newBundleItem);
        }

        internal void AddEFileItems(TransmissionManifestReturnBundleEFile[] manifest, IArchiveExtractorWrapper archive)
        {
            // Attachments, the bank app and the leads data are added to each efile item before the
            // item joins the bundle, so they stay nested under their own efile.
            foreach (var efileManifest in manifest)
            {
                // The constructor takes the efile's own manifest and the archive; its children are
                // then added one section at a time.
                var item = new EfileItem(efileManifest, archive);
                if (efileManifest.Attachment != null)
                {
                    foreach (var itemManifest in efileManifest.Attachment)
                    {
                        item.AddAttachmentItem(itemManifest, archive);
                    }
                }
                if (efileManifest.BankApp != null)
                {
                    item.AddBankAppItem(efileManifest.BankApp, archive);
                }
                if (efileManifest.LeadsSupplyData != null)
                {
                    item.AddLeadsSupplyDataItem(efileManifest.LeadsSupplyData, archive);
                }
                returnBundleItems.Add(item);
            }
        }
        
        /// <summary>
        /// Adds an EfileItem to the ReturnBundle.
        /// </summary>
        public EfileItem AddEfileItem(IEfileParams efileParams)
        {
            // Converts raw parameter values into typed ones: jurisdiction and return type are
            // parsed from their Aldeno forms, the service center from the IRS processing site ID,
            // and PeriodId is cast to Period. The postmark is checked by the overload, not here.
            return AddEfileItem(Jurisdiction.ParseAldenoType(efileParams.Jurisdiction),
                              ServiceCenter.ParseIrsProcessingSite(efileParams.IrsServiceCenterId),
                              AldenoReturnType.ParseId(efileParams.AldenoReturnTypeId),
                              (Period)efileParams.PeriodId,
                              efileParams.ItemData,
                              efileParams.SubmissionId,
                              efileParams.IPAddress,
                              efileParams.IPTime,
                              efileParams.MACAddress,
                              efileParams.PTIN,
                              efileParams.ElectronicPostmark,
                              efileParams.IsLinked);
        }

        /// <summary>
        /// Adds an EfileItem to the ReturnBundle.
        /// </summary>
        public EfileItem AddEfileItem(Jurisdiction jurisdiction, ServiceCenter serviceCenter, AldenoReturnType returnType, Period period, IInAdaptor itemData,
                                      string SubmissionID, string ipAddress, DateTime ipTime, string macAddress, string ptin,
                                      DateTime? electronicPostmark = null, bool isLinked = false)
        {
            // A postmark is required even though the parameter is optional: leaving it null or
            // passing default(DateTime), 0001-01-01 00:00, throws before any item is built, so
            // nothing is added.
            if (!electronicPostmark.HasValue || electronicPostmark.Value == default(DateTime))
                throw new System.IO.InvalidDataException("The Electronic Postmark must have a valid value when adding an efile item.");

            // IsLinked and ElectronicPostmark are set by the initializer right after the
            // constructor runs and before the item joins the list.
            var item = new EfileItem(jurisdiction, serviceCenter, returnType, period, itemData, SubmissionID, ipAddress, ipTime, macAddress, ptin)
            {
                IsLinked = isLinked,
                ElectronicPostmark = electronicPostmark.Value
            };
            returnBundleItems.Add(item);
            return item;
        }

        /// <summary>
        /// Adds a JFileItem to the ReturnBundle.
        /// </summary>
        public JFileItem AddJFileItem(IPackageItemParams jFileParams)
        {
            return AddJFileItem(jFileParams.ItemData);
        }

        /// <summary>
        /// Adds a JFileItem to the ReturnBundle.
        /// </summary>
        public JFileItem AddJFileItem(IInAdaptor data)
        {
            var item = new JFileItem(data);
            returnBundleItems.Add(item);
            return item;
        }

        /// <summary>
        /// Adds a TaxReturnItem to the ReturnBundle.
        /// </summary>
        public TaxReturnItem AddTaxReturnItem(string returnExportFilename, IPackageItemParams returnParams)
        {
            return AddTaxReturnItem(returnExportFilename, returnParams.ItemData);
        }

        /// <summary>
        /// Adds a TaxReturnItem to the ReturnBundle.
        /// </summary>
        public TaxReturnItem AddTaxReturnItem(string returnExportFilename, IInAdaptor data)
        {
            // The item is constructed before the filename check, so with a null or empty
            // returnExportFilename the TaxReturnItem constructor still runs, but the item is
            // discarded and never added.
            var item = new TaxReturnItem(data);

            if (string.IsNullOrEmpty(returnExportFilename))
            {
                throw new ArgumentException("returnExportFilename cannot be null or empty.",
                                            "returnExportFilename");
            }
            item.ReturnExportFilename = returnExportFilename;
            returnBundleItems.Add(item);
            return item;
        }
    }
}
