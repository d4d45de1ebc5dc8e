/*
 * Represents a bank application as a package item that carries a client id and a Bank. It is built
 * either from an input adaptor or from a manifest entry plus its archive, and can be turned back
 * into a manifest entry. In the manifest the bank is stored as a name: ParseName reads it in and
 * the GeneratedNameDesc cast writes it out, so the two must agree.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// Summary description for BankAppData.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("3d3e9d40-5614-485d-8ca6-583a75b329de")]
	[ComVisible(true)]
	public class BankAppItem : PackageItem
	{

		/// <summary>
		/// Exposes the manifest class that the manifest constructor reads.
		/// </summary>
		public static Type ManifestType = typeof(TransmissionManifestReturnBundleEFileBankApp);

		protected override string FilenamePrefix { get { return "BankApp"; } }

		private string clientBankAppId;
		public string ClientBankAppId { get { return clientBankAppId; } }
		private Bank bank;
		[Obsolete("Use Bank instead of BankName, in both cases a Bank object is returned")]
		public Bank BankName { get { return bank; } }
		public Bank Bank { get { return bank; } }

		internal BankAppItem(string clientBankAppId, Bank bank, IInAdaptor itemData)
			: base(itemData)
		{
			this.clientBankAppId = clientBankAppId;
			this.bank = bank;
		}

		internal BankAppItem(TransmissionManifestReturnBundleEFileBankApp manifest, IArchiveExtractorWrapper archive)
		{
			clientBankAppId = manifest.ClientBankAppId;
			bank = Bank.ParseName(manifest.BankName);
			archiveFilename = manifest.ArchiveFilename;
			// Loads the item's bytes from the archive entry named in the manifest, so the archive
			// must already contain that file.
			itemData = archive.GetFileBytes(archiveFilename);
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestReturnBundleEFileBankApp()
			{
				ClientBankAppId = ClientBankAppId,
				BankName = ((GeneratedNameDesc<string, Bank>)Bank).Name,
				ArchiveFilename = this.ArchiveFilename
			};
		}
	}
}
