using System.Runtime.InteropServices;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    /// <summary>
    /// Special descendant of PackageItem for BankAppFix
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("25C49DFC-D590-4cea-B5E3-E51267BB02AF")]
    public class BankAppFixItem : PackageItem
	{
		/// <summary>
		/// Special filename prefox for a BankAppFix
		/// </summary>
		/// <value>The filename prefix.</value>
		protected override string FilenamePrefix 
		{
			get 
			{
				// This prefix gives bank application fixes names such as "BankAppFix0.bin".
				return "BankAppFix";
			}
		}

        private readonly string _clientBankAppId;
        /// <summary>
        /// Client supplied ID stored for a BankAppFix.
        /// </summary>
        public string ClientBankAppId
		{
            get { return _clientBankAppId; }
		}

        private readonly Bank _bank;
        /// <summary>
        /// Instance used to determine the Bank who returned the fix
        /// </summary>
        [System.Obsolete("Use Bank instead of BankName, in both cases a Bank object is returned")]
        public Bank BankName
		{
            // Returns the same field as Bank and is kept only for older callers.
            get { return _bank; }
		}

        /// <summary>
        /// Gets the bank.
        /// </summary>
        /// <value>The bank.</value>
        public Bank Bank
        {
            get { return _bank; }
        }

        /// <summary>
        /// BankAppFix constructor
        /// </summary>
		/// <param name="clientBankAppId">Client supplied id for this item</param>
		/// <param name="bank">Bank who sent the fix</param>
		/// <param name="itemData">Itemdata for the fix</param>
        internal BankAppFixItem(string clientBankAppId, Bank bank, IInAdaptor itemData)
            : base(itemData)
        {
            _clientBankAppId = clientBankAppId;
            _bank = bank;
        }

        /// <summary>
        /// Constructor for creating a BankAppFix from a manifest item and an archive
        /// </summary>
        /// <param name="manifest"></param>
        /// <param name="archive"></param>
        internal BankAppFixItem(TransmissionManifestBankAppFix manifest, IArchiveExtractorWrapper archive)
		{
			_clientBankAppId = manifest.ClientBankAppId;
			// The bank is rebuilt from its name, so the name in the manifest must be one
			// Bank.ParseName knows.
			_bank = Bank.ParseName(manifest.BankName);
			archiveFilename = manifest.ArchiveFilename;
			// The file name must already be set before the bytes can be looked up in the archive.
			itemData = archive.GetFileBytes(archiveFilename);
		}

        /// <summary>
        /// Converts the BankAppFix to a manifest item
        /// </summary>
        /// <returns>Object representing a Manifest</returns>
        internal override object ToReturnBundleItemManifest()
		{
			// The field layout matches the update item, but the manifest type differs, so the two
			// kinds stay distinct.
			return new TransmissionManifestBankAppFix
			{
				ClientBankAppId = ClientBankAppId,
				BankName = Bank.Name,
				ArchiveFilename = ArchiveFilename
			};
		}
	}
}
