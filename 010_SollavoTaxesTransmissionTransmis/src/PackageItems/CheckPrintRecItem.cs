using System.Runtime.InteropServices;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	/// <summary>
    /// Special descendant of PackageItem for Check Print Records
    /// </summary>
    [Guid("E8BF488E-1FDF-40d8-8895-27D80DD8FBAA")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CheckPrintRecItem : PackageItem
    {
        /// <summary>
        /// Special filename for the CPR
        /// </summary>
        /// <value>The filename prefix.</value>
        protected override string FilenamePrefix
        {
            get
            {
                // This prefix gives check print records names such as "CheckPrintRec0.bin".
                return "CheckPrintRec";
            }
        }

        /// <summary>
        /// Bank instance to be stored in the CPR 
        /// </summary>
        /// <value>The bank.</value>
        [System.Obsolete("Use Bank instead of BankName, in both cases a Bank object in returned")]
        public Bank BankName
        {
            get
            {
                // Returns the same field as Bank and is kept only for older callers.
                return _bank;
            }
        }

        /// <summary>
        /// Gets the bank.
        /// </summary>
        /// <value>The bank.</value>
        public Bank Bank
        {
            get
            {
                return _bank;
            }
        }

        private readonly Bank _bank;

        /// <summary>
        /// Constructor for the CPR
        /// </summary>
        /// <param name="itemData">Adaptor used to read the bytestream to be stored in the CPR</param>
        /// <param name="bankName">Bank instance to store with the CPR</param>
        internal CheckPrintRecItem(IInAdaptor itemData, Bank bankName)
            : base(itemData)
        {
            _bank = bankName;
        }

        /// <summary>
        /// Constructor for creating a CPR from a manifest item and an archive
        /// </summary>
        /// <param name="manifest"></param>
        /// <param name="archive"></param>
        internal CheckPrintRecItem(TransmissionManifestCheckPrintRecord manifest, IArchiveExtractorWrapper archive)
        {
            // The bank is rebuilt from its name, so the name in the manifest must be one
            // Bank.ParseName knows.
            _bank = Bank.ParseName(manifest.BankName);
            archiveFilename = manifest.ArchiveFilename;
            // The name from the manifest is used to find the item's bytes in the archive being
            // read.
            itemData = archive.GetFileBytes(archiveFilename);
        }

        /// <summary>
        /// Converts the CPR into a manifest item
        /// </summary>
        /// <returns>Object representing the manifest item for a CPR</returns>
        internal override object ToReturnBundleItemManifest()
        {
            // Only the bank name and file name go into the manifest; the bytes travel as a
            // separate file in the archive.
            return new TransmissionManifestCheckPrintRecord
            {
                BankName = _bank.Name,
                ArchiveFilename = archiveFilename
            };
        }
    }
}
