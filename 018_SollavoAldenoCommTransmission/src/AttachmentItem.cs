/*
 * Makes a named attachment into a package item that round-trips through a manifest. One
 * constructor takes data from an input adaptor. The other rebuilds the item from a manifest entry,
 * reading its bytes from an archive. ToReturnBundleItemManifest writes the name and archive
 * filename back out.
 */
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// Summary description for AttachmentData.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("593DA5C5-0001-4278-B610-E80C8A7C14C3")]
	[ComVisible(true)]
	public class AttachmentItem : PackageItem
	{

		private string name;

		protected override string FilenamePrefix { get { return "Attachment"; } }

		public string Name { get { return name; } }

		internal AttachmentItem(string name, IInAdaptor itemData)
			: base(itemData)
		{
			this.name = name;
			// Keeps the bytes the adaptor reads as this item's data.
			this.itemData = itemData.ReadFromAdaptor();
		}

		internal AttachmentItem(TransmissionManifestReturnBundleEFileAttachment manifestBundle, IArchiveExtractorWrapper archive)
		{
			this.name = manifestBundle.Filename;
			archiveFilename = manifestBundle.ArchiveFilename;
			itemData = archive.GetFileBytes(archiveFilename);
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestReturnBundleEFileAttachment()
			{
				Filename = this.Name,
				ArchiveFilename = this.ArchiveFilename
			};
		}
	}
}
