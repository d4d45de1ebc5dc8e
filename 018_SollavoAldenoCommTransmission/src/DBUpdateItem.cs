/*
 * Package item for a database update that has no metadata of its own; its data comes from an input
 * adaptor, and its manifest entry carries only the archive filename it was given.
 */
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// Summary description for DBUpdateItem.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("674b865d-36f2-4cc1-b863-68193d1e7144")]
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
			return new TransmissionManifestReturnBundleDBUpdate()
			{
				ArchiveFilename = this.archiveFilename
			};
		}
	}
}
