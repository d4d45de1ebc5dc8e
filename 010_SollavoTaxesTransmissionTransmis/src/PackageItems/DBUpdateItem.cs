/*
 * Represents a database update whose content comes from an input adaptor; it adds no fields,
 * supplies DBUpdate as its FilenamePrefix, and its manifest entry records only the archive
 * filename.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("674b865d-36f2-4cc1-b863-68193d1e7144")]
	[ComVisible(true)]
	public class DBUpdateItem : PackageItem
	{
		protected override string FilenamePrefix { get { return "DBUpdate"; } }

		internal DBUpdateItem(IInAdaptor itemData)
			: base(itemData)
		{
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestReturnBundleDBUpdate() { ArchiveFilename = archiveFilename };
		}
	}
}
