/*
 * Holds one bank-app update file inside a transmission package, keyed by a client bank-app id and
 * a Bank. It is built either from an input adaptor when a package is being assembled, or from a
 * manifest entry plus the opened archive when a package is read. The manifest it produces carries
 * Bank.Name, and the reading constructor turns that name back into a Bank through Bank.ParseName,
 * so the two directions round-trip.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("71C0AA5C-6F4C-4490-A0C3-9A713307CCA1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class BankAppUpdateItem : PackageItem
    {
        private string clientBankAppId;
        private Bank bank; 

        protected override string FilenamePrefix { get { return "BankAppUpdate"; } }

        public string ClientBankAppId
        {
            get { return this.clientBankAppId; }
        }

        /// <summary>
        /// Same object as Bank and kept only for older callers.
        /// </summary>
        [Obsolete("Use Bank instead of BankName, in both cases a Bank object is returned")]
        public Bank BankName
        {
            get { return this.bank; }
        }

        public Bank Bank
        {
            get { return this.bank; }
        }

        internal BankAppUpdateItem(string clientBankAppId, Bank bank, IInAdaptor itemData) : base(itemData)
        {
            this.clientBankAppId = clientBankAppId;
            this.bank = bank;
        }

        /// <summary>
        /// Skips the adaptor-reading base constructor and fills archiveFilename and itemData
        /// itself, taking the bytes from the archive entry named in the manifest.
        /// </summary>
        internal BankAppUpdateItem(TransmissionManifestBankAppUpdate manifest, IArchiveExtractorWrapper archive)
        {
            this.clientBankAppId = manifest.ClientBankAppId;
            this.bank = (Bank)Bank.ParseName(manifest.BankName);
            this.archiveFilename = manifest.ArchiveFilename;
            this.itemData = archive.GetFileBytes(this.archiveFilename);
        }

        internal override object ToReturnBundleItemManifest()
        {
            return new TransmissionManifestBankAppUpdate()
            {
                ClientBankAppId = this.ClientBankAppId,
                BankName = this.Bank.Name,
                ArchiveFilename = this.ArchiveFilename
            };
        }
    }
}
