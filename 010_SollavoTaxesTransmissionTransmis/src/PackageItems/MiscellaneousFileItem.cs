/*
 * Represents a miscellaneous file in a return bundle along with a list of version entries, and
 * converts both to and from the manifest's miscellaneous-file record. Version entries are added
 * through AddVersionItem and read out as manifest records by GetVersionManifests.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Guid("72A80765-057F-4AC9-B8D9-6824EE315433")]
	public class MiscellaneousFileItem : PackageItem
	{
		private readonly VersionItemList _versionItems = new VersionItemList();

		protected override string FilenamePrefix
		{
			get { return "MiscFile"; }
		}

		internal MiscellaneousFileItem(IInAdaptor itemData)
			: base(itemData)
		{
		}

		/// <summary>
		/// Takes the filename from the manifest but the bytes from the adaptor, and copies none of
		/// the manifest's version entries.
		/// </summary>
		internal MiscellaneousFileItem(TransmissionManifestMiscellaneousFile manifestBundle, IInAdaptor data)
			: base(data)
		{
			archiveFilename = manifestBundle.ArchiveFilename;
		}

		/// <summary>
		/// Rebuilds the version list from the manifest. The type goes from its AldenoType value to
		/// an id and then back through ParseId in AddVersionItem, and the package type is cast to
		/// its int value.
		/// </summary>
		internal MiscellaneousFileItem(TransmissionManifestMiscellaneousFile manifest, IArchiveExtractorWrapper archive)
		{
			archiveFilename = manifest.ArchiveFilename;
			itemData = archive.GetFileBytes(archiveFilename);
			foreach (var version in manifest.VersionData)
			{
				AddVersionItem(version.Name,
										 version.FileName,
										 VersionType.ParseAldenoType(version.Type).Id,
										 version.Version,
										 version.Unprotected,
										 (int)version.PackageType,
										 version.SchemaVersion);
			}
		}

		internal override object ToReturnBundleItemManifest()
		{
      return new TransmissionManifestMiscellaneousFile
      {
        ArchiveFilename = archiveFilename,
        VersionData = GetVersionManifests()
      };
		}

		public TransmissionManifestMiscellaneousFileVersion[] GetVersionManifests()
		{
			return _versionItems.Select(item => item.ToMiscFileVersionDataManifest()).ToArray();
		}

    /// <summary>
    /// Converts the ids back to their types before storing the new entry, and returns the entry so
    /// the caller can keep a reference.
    /// </summary>
    public VersionItem AddVersionItem(string name, string filename, int versionTypeId, string version, bool unprotected, int packageTypeId, string schemaVersion)
		{
			var versionItem = new VersionItem(name, filename, VersionType.ParseId(versionTypeId), version, unprotected, PackageType.ParseId(packageTypeId), schemaVersion);
			_versionItems.Add(versionItem);
			return versionItem;
		}
	}
}
