/*
 * Downloads one manifest archive described by a stored item's metadata and turns the download
 * outcome into an UpdateResult. GetLatest builds the server file name from the metadata's file
 * name, an extension chosen by UseFullManifests and the version padded to five digits. It then
 * hands a single DownloadItem to a DownloadProcessor built from the server info and year.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Sollavo.Core;
using Sollavo.Core.Download;
using Sollavo.Runtime.Structure.Generic.StoredItem;
using Sollavo.Runtime.Structure.Manifests.App;

namespace Sollavo.Runtime.Updating
{
    public class FormsManifestUpdater
    {
        private readonly IServerInfo _serverInfo;
        private readonly string _year;
        private readonly string _path;
        public bool UseFullManifests;

        public FormsManifestUpdater(IServerInfo serverInfo, string year, string path)
        {
            _serverInfo = serverInfo;
            _year = year;
            _path = path;
            // Full manifests are the default, and clearing this field switches to the ".zip."
            // extension.
            UseFullManifests = true;
        }

        private string ManifestExtension
        {
            get
            {
                if (!UseFullManifests)
                {
                    return ".zip.";
                }
                return ".full.zip.";
            }
        }

        public UpdateResult GetLatest(IStoredItemDescriptor manifestInfo, CancellationToken cancellationToken, IProgress<DownloadEventArgs> progress = null)
        {
            var downloads = new List<DownloadItem>();

            int version = manifestInfo.Metadata[AppManifestMetadata.Version].AsInt32;
            // For example, server file name "Forms" at version 12 with full manifests gives
            // "Forms.full.zip.00012".
            string fileName = manifestInfo.Metadata[AppManifestMetadata.ServerFileName].AsString + ManifestExtension + version.ToString("00000");
            string filePath = manifestInfo.Metadata[AppManifestMetadata.ServerPath].AsString;
            // The file is saved under _path with the same name, and UnzipLocation is also set to
            // _path.
            var item = new DownloadItem(filePath + "/" + fileName, System.IO.Path.Combine(_path, fileName), 0) { UnzipLocation = _path };

            downloads.Add(item);
            var downloadProcessor = new DownloadProcessor(_serverInfo, _year);
            downloadProcessor.DownloadAll(downloads, cancellationToken, progress);

            // The outcome is read from the item object that was passed to DownloadAll.
            return UpdateItem.FromDownloadResult(item.Result);
        }

    }
}
