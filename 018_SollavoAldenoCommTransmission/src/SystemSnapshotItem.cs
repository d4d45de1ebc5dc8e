/*
 * Package item for a system snapshot; its data comes from an input adaptor, and its
 * TransmissionManifestSystemSnapshot entry carries only its archive filename.
 */
using WebServiceComms;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// Summary description for SystemSnapshotItem.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("3b0d0e68-9272-40e7-8b0c-45087c215956")]
	[ComVisible(true)]
	public class SystemSnapshotItem : PackageItem
	{

		protected override string FilenamePrefix { get { return "SystemSnapshot"; } }

		internal SystemSnapshotItem(IInAdaptor itemData)
			: base(itemData)
		{
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestSystemSnapshot()
			{
				ArchiveFilename = this.archiveFilename
			};
		}
	}
}
