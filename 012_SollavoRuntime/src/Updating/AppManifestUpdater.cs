/*
 * Keeps two copies of one app manifest CSV, a working copy in the working path and a permanent
 * copy in the permanent path. GetLatest downloads the server manifest into the working file.
 * Record and IsNewerManifestAvailable read year and type rows from the files, and CommitRecord
 * copies the working file over the permanent one. The reads see only what has already been
 * downloaded, so GetLatest has to run before them for current data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Sollavo.Core;
using Sollavo.Core.Download;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Structure.Manifests.App.Storage.Csv;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Updating
{
    public class AppManifestUpdater
    {
        private readonly IServerInfo _serverInfo;
        private readonly string _year;
        private readonly string _manifestName;
        private readonly string _permanentPath;
        private readonly string _workingPath;

        public AppManifestUpdater(IServerInfo serverInfo, string year, string manifestName, string permanentPath, string workingPath)
        {
            _serverInfo = serverInfo;
            _year = year;
            _manifestName = manifestName;
            _permanentPath = permanentPath;
            _workingPath = workingPath;
        }

        /// <summary>
        /// Only the folder is created here, so the file itself may still not exist.
        /// </summary>
        private FileInfo PermanentManifest()
        {
            var file = new FileInfo(Path.Combine(_permanentPath, _manifestName));
            if (!file.Directory.Exists) file.Directory.Create();
            return file;
        }

        private FileInfo WorkingManifest()
        {
            var file = new FileInfo(Path.Combine(_workingPath, _manifestName));
            if (!file.Directory.Exists) file.Directory.Create();
            return file;
        }

        /// <summary>
        /// Looks in the working file, not the permanent one, and returns the first descriptor whose
        /// Year and Type metadata equal the given strings, or null if none match.
        /// </summary>
        public IStoredItemDescriptor Record(string year, string type)
        {
            var manifest = new CsvAppManifestRepository(WorkingManifest().FullName);
            var result = manifest.Descriptors.FirstOrDefault(f => f.Metadata.HasValue(AppManifestMetadata.Year) && f.Metadata[AppManifestMetadata.Year].AsString == year &&
                                                                                                     f.Metadata.HasValue(AppManifestMetadata.Type) && f.Metadata[AppManifestMetadata.Type].AsString == type);
            return result;
        }

        /// <summary>
        /// Returns false when there is no working file, and true when a working file exists without
        /// a permanent one. Otherwise it compares the Version of the matching row in each file.
        /// First throws InvalidOperationException if either file has no row for that year and type.
        /// </summary>
        public bool IsNewerManifestAvailable(string year, string type)
        {
            var workingFile = WorkingManifest();
            if (!workingFile.Exists)
                return false;
            var permanentFile = PermanentManifest();
            if (!permanentFile.Exists)
                return true;
            var working = new CsvAppManifestRepository(workingFile.FullName);
            var permanent = new CsvAppManifestRepository(PermanentManifest().FullName);
            var workingItem = working.Descriptors.First(f =>
                f.Metadata.HasValue(AppManifestMetadata.Year) && f.Metadata[AppManifestMetadata.Year].AsString == year && 
                f.Metadata.HasValue(AppManifestMetadata.Type) && f.Metadata[AppManifestMetadata.Type].AsString == type
            );
            var permanentItem = permanent.Descriptors.First(f => 
                f.Metadata.HasValue(AppManifestMetadata.Year) && f.Metadata[AppManifestMetadata.Year].AsString == year && 
                f.Metadata.HasValue(AppManifestMetadata.Type) && f.Metadata[AppManifestMetadata.Type].AsString == type
            );
            // The comparison is strict and decimal, so 2.1 against 2.0 is true while equal
            // versions give false.
            var result = workingItem.Metadata[AppManifestMetadata.Version].AsDecimal > 
                          permanentItem.Metadata[AppManifestMetadata.Version].AsDecimal;
            return result;
        }

        public UpdateResult GetLatest(CancellationToken cancellationToken, IProgress<DownloadEventArgs> progress = null)
        {
            var downloadItems = new List<DownloadItem>();

            var workingFile = WorkingManifest();
            // This single item downloads the manifest by name straight into the working file path.
            var downloadItem = new DownloadItem(_manifestName, workingFile.FullName, 0u);
            downloadItems.Add(downloadItem);

            // The processor takes the year given to the constructor, not a per-call year.
            var downloadProcessor = new DownloadProcessor(_serverInfo, _year);
            downloadProcessor.DownloadAll(downloadItems, cancellationToken, progress);

            // The outcome is read from the item after DownloadAll has run.
            return UpdateItem.FromDownloadResult(downloadItem.Result);
        }

        public bool CommitRecord(string year, string type)
        {
            // The whole file is copied, overwriting any permanent copy, so every row is committed
            // whatever year and type are passed. The method returns true whenever the copy does
            // not throw.
            File.Copy(WorkingManifest().FullName, PermanentManifest().FullName, true);
            return true;
        }
    }
}
