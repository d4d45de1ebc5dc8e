/*
 * Ties one bank application's data to a client bank app id and a Bank. Items made from caller data
 * get their content from an input adaptor. Items rebuilt from a received manifest load their
 * content from the archive, using the manifest's archive filename. ToReturnBundleItemManifest
 * writes the id, the bank name and the archive filename back out.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	[Guid("3d3e9d40-5614-485d-8ca6-583a75b329de")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class BankAppItem : PackageItem
	{
		protected override string FilenamePrefix { get { return "BankApp"; } }

		private readonly string _clientBankAppId;
		private readonly Bank _bank;

		public string ClientBankAppId { get { return _clientBankAppId; } }

		/// <summary>
		/// Kept alongside Bank; both properties return the same _bank instance.
		/// </summary>
		[Obsolete("Use Bank instead of BankName, in both cases a Bank object is returned")]
		public Sollavo.Taxes.DataModel.Bank BankName { get { return _bank; } }
		public Sollavo.Taxes.DataModel.Bank Bank { get { return _bank; } }

		internal BankAppItem(string clientBankAppId, Bank bank, IInAdaptor itemData)
			: base(itemData)
		{
			_clientBankAppId = clientBankAppId;
			_bank = bank;
		}

		internal BankAppItem(TransmissionManifestReturnBundleEFileBankApp manifest, IArchiveExtractorWrapper archive)
		{
			_clientBankAppId = manifest.ClientBankAppId;
			// The manifest stores the bank only by name, so the Bank.Name written by
			// ToReturnBundleItemManifest is what Bank.ParseName reads back here.
			_bank = Bank.ParseName(manifest.BankName);
			archiveFilename = manifest.ArchiveFilename;
			itemData = archive.GetFileBytes(archiveFilename);
		}
		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestReturnBundleEFileBankApp()
						{
							ClientBankAppId = ClientBankAppId
							, BankName = Bank.Name
							, ArchiveFilename = ArchiveFilename
						};
		}
		/// <summary>
		/// Names the manifest class that this item's manifest constructor reads and that
		/// ToReturnBundleItemManifest produces.
		/// </summary>
		public static Type ManifestType = typeof(TransmissionManifestReturnBundleEFileBankApp);
	}
}
