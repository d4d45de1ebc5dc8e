/*
 * Wraps Instant RAL application bytes as an e-file package item; the bytes go into the archive,
 * and the manifest entry records only their archive filename.
 */
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual),Guid("e9173c7c-bd71-4430-aec0-3a88a5e7b7b8")]
	public class InstantRalAppItem : PackageItem
	{
		protected override string FilenamePrefix
		{
			get { return "InstantRAL"; }
		}

		/// <summary>
		/// Only EfileItem's add methods create it, and they place it in that e-file's package
		/// items.
		/// </summary>
		internal InstantRalAppItem(IInAdaptor itemData) : base(itemData)
		{}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestReturnBundleEFileIRALApp()
			{
				ArchiveFilename = this.archiveFilename
			};
		}

	}
}
