/*
 * Wraps an exported tax return as a package item with the "TaxReturn" filename prefix; its
 * manifest entry pairs the archive file name with ReturnExportFilename.
 */
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Guid("dee43130-ede1-462a-821e-ffe917bb488a")]
    public class TaxReturnItem : PackageItem
    {

        protected override string FilenamePrefix
        {
            get { return "TaxReturn"; }
        }

        /// <summary>
        /// The constructor leaves this null; if no caller sets it, the manifest entry carries a
        /// null Filename.
        /// </summary>
        public string ReturnExportFilename { get; set; }

        internal TaxReturnItem(IInAdaptor itemData)
            : base(itemData)
        {
        }

        internal override object ToReturnBundleItemManifest()
        {
            return new WebServiceComms.TransmissionManifestReturnBundleReturnExport
            {
                ArchiveFilename = this.archiveFilename,
                Filename = this.ReturnExportFilename
            };
        }
    }
}
