/*
 * Holds a check-print record file for one Bank inside a transmission package. For sending it reads
 * its bytes from an adaptor, and for reading it is rebuilt from a manifest entry and the archive.
 * The bank is written to the manifest by name and parsed back from that name.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("E8BF488E-1FDF-40d8-8895-27D80DD8FBAA")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CheckPrintRecItem : PackageItem
    {
        private Bank bank;

        protected override string FilenamePrefix { get { return "CheckPrintRec"; } }

        /// <summary>
        /// Returns the same object as Bank.
        /// </summary>
        [Obsolete("Use Bank instead of BankName, in both cases a Bank object in returned")]
        public Bank BankName
        {
            get { return this.bank; }
        }

        public Bank Bank
        {
            get { return this.bank; }
        }

        internal CheckPrintRecItem(IInAdaptor itemData, Bank bankName)
            : base(itemData)
        {
            this.bank = bankName;
        }

        /// <summary>
        /// Fills the protected fields directly because the base parameterless constructor reads no
        /// data; the bytes come from the archive entry the manifest names.
        /// </summary>
        internal CheckPrintRecItem(TransmissionManifestCheckPrintRecord manifest, IArchiveExtractorWrapper archive)
        {
            this.bank = (Bank)Bank.ParseName(manifest.BankName);
            this.archiveFilename = manifest.ArchiveFilename;
            this.itemData = archive.GetFileBytes(this.archiveFilename);
        }

        internal override object ToReturnBundleItemManifest()
        {
            return new TransmissionManifestCheckPrintRecord()
            {
                BankName = this.bank.Name,
                ArchiveFilename = this.archiveFilename
            };
        }
    }
}
