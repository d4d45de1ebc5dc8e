/*
 * Finds app manifest entries for one year and builds the form master repository they point to.
 * Paths are rooted at root/Years/<year>/Manifests, with a Working subfolder for entries that are
 * not current. AppRecord opens the named manifest CSV in one of those folders and returns the
 * first entry whose year and type match. FormMasterMetadataRepository uses the current Forms entry
 * to build a versioned file name and opens that CSV. Both methods return null instead of throwing
 * when a file or entry is missing.
 */
using System.IO;
using System.Linq;
using Sollavo.Core.Metadata;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Forms.Masters.Storage.Csv;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;
using Sollavo.Runtime.Structure.Generic.StoredItem;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Structure.Manifests.App.Storage.Csv;

namespace Sollavo.Runtime.Structure.Manifests
{
	public class ManifestServer : IManifestServer
	{
		public ManifestServer(string year, string manifestName, string root)
		{
			_year = year;
			_manifestName = manifestName;
			_root = root;
		}

		private FileInfo PermanentManifest()
		{
			// FileInfo.Directory is the parent of this path, root/Years/<year>, so that folder is
			// what gets created; callers then use FullName as a folder.
			var manifestFolder = new FileInfo(Path.Combine(_root,"Years",_year,"Manifests"));
			if(!manifestFolder.Directory.Exists)
			{
				manifestFolder.Directory.Create();
			}
			return manifestFolder;
		}

		private FileInfo WorkingManifest()
		{
			// The parent here is the Manifests path, so this call ensures
			// root/Years/<year>/Manifests exists.
			var workingFolder = new FileInfo(Path.Combine(PermanentManifest().FullName, "Working"));
			if(!workingFolder.Directory.Exists)
			{
				workingFolder.Directory.Create();
			}
			return workingFolder;
		}
		
		public IStoredItemDescriptor AppRecord(string year, string type, bool bCurrent)
		{
			IStoredItemDescriptor record = null;

			// bCurrent true reads the Manifests folder; false reads Manifests/Working.
			var folder = bCurrent ? PermanentManifest().FullName : WorkingManifest().FullName;
			var path = Path.Combine(folder, _manifestName);
			if(File.Exists(path))
			{
				var repo = new CsvAppManifestRepository(path);
				// Year and type are compared as exact strings, and entries missing either value
				// are skipped. The year argument can differ from _year, which only chooses the
				// folder.
				record = repo.Descriptors.FirstOrDefault(f => 
				                                         f.Metadata.HasValue(AppManifestMetadata.Year) &&
				                                         f.Metadata[AppManifestMetadata.Year].AsString == year &&
				                                         f.Metadata.HasValue(AppManifestMetadata.Type) &&
				                                         f.Metadata[AppManifestMetadata.Type].AsString == type);
			}



			return record;
		}

		public IFormMasterMetadataRepository FormMasterMetadataRepository()
		{
			IFormMasterMetadataRepository repository = null;

			var record = AppRecord(_year, AppManifestRecords.Forms, true);
			if(record != null)
			{
				var dir = PermanentManifest();
			
				var version = record.Metadata[AppManifestMetadata.Version].AsInt32;
				// With Version 7 and ServerFileName "forms", the name is "forms.full.00007";
				// versions above 99999 produce more than five digits.
				var fullPath = record.Metadata[AppManifestMetadata.ServerFileName].AsString + ".full." + version.ToString("00000");
				var csvFilename = Path.Combine(dir.FullName, fullPath);
				if (File.Exists(csvFilename))
				{
					repository = new CsvFormMasterMetadataRepository(csvFilename);
				}
			}

			// Null when there is no current Forms entry or the versioned CSV file is absent.
			return repository;
		}
		private readonly string _year;
		private readonly string _manifestName;
		private readonly string _root;
		
	}
}
