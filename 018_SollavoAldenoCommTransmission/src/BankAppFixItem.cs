/*
 * Holds one bank-app fix file inside a transmission package, together with the client bank-app id
 * and the Bank it belongs to. One constructor is for sending: it reads the bytes from an input
 * adaptor. The other rebuilds the item from a manifest entry by parsing the bank name and fetching
 * the bytes from the archive under the recorded filename. ToReturnBundleItemManifest writes out
 * the id, Bank.Name and archive filename, which are the fields the manifest constructor reads
 * back.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("25C49DFC-D590-4cea-B5E3-E51267BB02AF")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class BankAppFixItem : PackageItem
    {
        private string clientBankAppId;
        private Bank bank; 

        protected override string FilenamePrefix { get { return "BankAppFix"; } }

        public string ClientBankAppId
        {
            get { return this.clientBankAppId; }
        }

        /// <summary>
        /// Returns the same object as Bank and is kept only for older callers.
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

        internal BankAppFixItem(string clientBankAppId, Bank bank, IInAdaptor itemData) : base(itemData)
        {
            this.clientBankAppId = clientBankAppId;
            this.bank = bank;
        }

        /// <summary>
        /// The base parameterless constructor runs here, so the protected archiveFilename and
        /// itemData are set directly, and the bytes are looked up by the manifest's filename.
        /// </summary>
        internal BankAppFixItem(TransmissionManifestBankAppFix manifest, IArchiveExtractorWrapper archive)
        {
            this.clientBankAppId = manifest.ClientBankAppId;
            this.bank = (Bank)Bank.ParseName(manifest.BankName);
            this.archiveFilename = manifest.ArchiveFilename;
            this.itemData = archive.GetFileBytes(this.archiveFilename);
        }

        internal override object ToReturnBundleItemManifest()
        {
            return new TransmissionManifestBankAppFix()
            {
                ClientBankAppId = this.ClientBankAppId,
                BankName = this.Bank.Name,
                ArchiveFilename = this.ArchiveFilename
            };
        }
    }
}
