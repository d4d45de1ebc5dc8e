/*
 * Represents one named attachment in a package. It is built either from caller data read through
 * an input adaptor, or from a received manifest entry together with its archive.
 * ToReturnBundleItemManifest writes the name and archive filename back into a manifest entry.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	[Guid("593DA5C5-0001-4278-B610-E80C8A7C14C3")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	// ReSharper disable InconsistentNaming
	[ComVisible(true)]
	public class AttachmentItem : PackageItem
	{
		protected override string FilenamePrefix { get { return "Attachment"; } }

		private readonly string _name;
		public string Name { get { return _name; } }

		internal AttachmentItem(string name, IInAdaptor itemData)
			: base(itemData)
		{
			_name = name;
			// The parameter named itemData is the adaptor and hides the field, so this. is what
			// stores the ReadFromAdaptor result in the field.
			this.itemData = itemData.ReadFromAdaptor();
		}

		internal AttachmentItem(TransmissionManifestReturnBundleEFileAttachment manifestBundle,
								IArchiveExtractorWrapper archive)
		{
			_name = manifestBundle.Filename;
			// This must be set first, because GetFileBytes below uses it as the name of the file
			// to read from the archive.
			archiveFilename = manifestBundle.ArchiveFilename;
			itemData = archive.GetFileBytes(archiveFilename);
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestReturnBundleEFileAttachment()
						{
							Filename = Name,
							ArchiveFilename = ArchiveFilename
						};
		}
	}
	// ReSharper restore InconsistentNaming
}
