/*
 * Wraps leads supply data as a COM-visible package item that can be built in two ways: from an
 * input adaptor when writing a package, or from a manifest entry plus an opened archive when
 * reading one. Either way, itemData ends up holding the payload bytes.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using WebServiceComms;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;


namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    [Guid("9810B434-6A38-4149-AC05-EDEDED4EA583"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class LeadsSupplyDataItem : PackageItem
    {
        private readonly string _name;

        protected override string FilenamePrefix
        {
            get { return "LeadsSupplyData"; }
        }
        protected override string FilenameExtension
        {
            get { return ".json"; }
        }

        public string Name
        {
            get { return _name; }
        }

        internal LeadsSupplyDataItem(string name, IInAdaptor itemData) 
            : base(itemData)
        {
            _name = name;
            // The adaptor is passed to the base constructor, and then itemData is set to whatever
            // ReadFromAdaptor returns.
            this.itemData = itemData.ReadFromAdaptor();
        }

		internal LeadsSupplyDataItem(TransmissionManifestReturnBundleEFileLeadsSupplyData manifestBundle, IArchiveExtractorWrapper archive)
		{
			_name = manifestBundle.Filename;
            archiveFilename = manifestBundle.ArchiveFilename;
            // The payload is looked up by the archive filename recorded in the manifest, so that
            // name must match an entry in the archive.
            itemData = archive.GetFileBytes(archiveFilename);
        }

        /// <summary>
        /// This mirrors the manifest constructor: Name and ArchiveFilename go back into the same
        /// two manifest fields that it reads.
        /// </summary>
        internal override object ToReturnBundleItemManifest()
        {
			return new TransmissionManifestReturnBundleEFileLeadsSupplyData
			       	{
			       		Filename = Name,
			       		ArchiveFilename = ArchiveFilename
			       	};
        }
    }
}
