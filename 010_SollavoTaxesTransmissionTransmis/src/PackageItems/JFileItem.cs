/*
 * Wraps caller-supplied data as a package item with the "JFile" filename prefix; in the manifest
 * it is described solely by its archive file name.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
    [Guid("c888d0ae-cc61-4415-8b1c-428f8974b025")]
    public class JFileItem : PackageItem
    {
        protected override string FilenamePrefix
        {
            get { return "JFile"; }
        }

        internal JFileItem(IInAdaptor itemData)
            : base(itemData)
        {
        }

        /// <summary>
        /// Copies archiveFilename as it stands when called, so the manifest entry reflects whatever
        /// name the item holds at that moment.
        /// </summary>
        internal override object ToReturnBundleItemManifest()
        {
            return new WebServiceComms.TransmissionManifestReturnBundleJFile
            {
                ArchiveFilename = this.archiveFilename
            };
        }
    }
}
