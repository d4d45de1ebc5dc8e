/*
 * Represents a system snapshot whose content comes from an input adaptor; it supplies
 * SystemSnapshot as its FilenamePrefix, and its manifest form is a
 * TransmissionManifestSystemSnapshot that carries only the archive filename.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("3b0d0e68-9272-40e7-8b0c-45087c215956")]
	public class SystemSnapshotItem : PackageItem
	{
		protected override string FilenamePrefix { get { return "SystemSnapshot"; } }

		internal SystemSnapshotItem(IInAdaptor itemData)
			: base(itemData)
		{
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestSystemSnapshot() { ArchiveFilename = archiveFilename };
		}
	}
}
