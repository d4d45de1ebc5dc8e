using System.Runtime.InteropServices;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    /// <summary>
    /// Special descendant of PackageItem for BankAppUpdate 
    /// </summary>
    [Guid("71C0AA5C-6F4C-4490-A0C3-9A713307CCA1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class BankAppUpdateItem : PackageItem
	{
		/// <summary>
		/// Special filename prefox for a BankAppUpdate
		/// </summary>
		/// <value>The filename prefix.</value>
		protected override string FilenamePrefix 
		{
			get 
			{
				// This prefix gives bank application updates names such as "BankAppUpdate0.bin".
				return "BankAppUpdate";
			}
		}

        private readonly string _clientBankAppId;
        /// <summary>
        /// Client supplied ID stored for a BankAppUpdate. This is the ID that was sent by the client with their original submission, not this resubmission.
        /// </summary>
        public string ClientBankAppId
		{
            // This id belongs to the client's original submission, so it must be carried through
            // unchanged.
            get { return _clientBankAppId; }
		}

        private readonly Bank _bank;
        /// <summary>
        /// Instance used to determine the Bank being recipiant of the submission.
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
        /// BankAppUpdate constructor
        /// </summary>
		/// <param name="clientBankAppId">Client supplied id for this item</param>
		/// <param name="bank">Bank instance to be stored with this item</param>
		/// <param name="itemData">Adaptor to stream the items bytes into an internal array</param>
        internal BankAppUpdateItem(string clientBankAppId, Bank bank, IInAdaptor itemData)
            : base(itemData)
        {
            _clientBankAppId = clientBankAppId;
            _bank = bank;
        }

        /// <summary>
        /// Constructor for creating a BankApp from a manifest item and an archive
        /// </summary>
        /// <param name="manifest">Manifest item to build object from</param>
        /// <param name="archive">Archive holding the binary data for the item</param>
        internal BankAppUpdateItem(TransmissionManifestBankAppUpdate manifest, IArchiveExtractorWrapper archive)
		{
			_clientBankAppId = manifest.ClientBankAppId;
			// The bank is rebuilt from its name, so the name written by ToReturnBundleItemManifest
			// must parse back.
			_bank = Bank.ParseName(manifest.BankName);
			archiveFilename = manifest.ArchiveFilename;
			// The file name must already be set before the bytes can be looked up in the archive.
			itemData = archive.GetFileBytes(archiveFilename);
		}

        /// <summary>
        /// Converts the BankApp to a manifest item
        /// </summary>
        /// <returns>Object representing a Manifest</returns>
        internal override object ToReturnBundleItemManifest()
		{
			// The manifest carries the client id, the bank name and the file name; the bytes stay
			// in the archive.
			return new TransmissionManifestBankAppUpdate
			{
				ClientBankAppId = ClientBankAppId,
				BankName = Bank.Name,
				ArchiveFilename = ArchiveFilename
			};
		}
	}
}
