using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;

namespace Sollavo.Core.Download
{
    /// <summary>
    /// Fetches items one after another from the year's "http" server, each item's result set on
    /// the item; progress is reported after each item. Cancelling stops before the next item.
    /// </summary>
    public class DownloadProcessor
    {
        private readonly IServerInfo _serverInfo;
        private readonly string _year;

        public DownloadProcessor(IServerInfo serverInfo, string year)
        {
            _serverInfo = serverInfo;
            _year = year;
        }

        /// <summary>
        /// Items are handled in list order, and progress is 1-based: the third of five items
        /// reports 3 of 5. After cancellation, the remaining items keep whatever Result they had.
        /// </summary>
        public void DownloadAll(IList<DownloadItem> items, CancellationToken cancellationToken, IProgress<DownloadEventArgs> progress = null)
        {
            string server = _serverInfo.Server(_year, "http");
            for (int i = 0; i < items.Count; i++)
            {
                if (cancellationToken.IsCancellationRequested) return;
                items[i].Result = Download(server, items[i]);
                if (progress != null) progress.Report(new DownloadEventArgs(items[i], i + 1, items.Count));
            }
        }

        private static DownloadResult Download(string server, DownloadItem item)
        {
            Uri uri;
            if (!Uri.TryCreate(server + item.ServerPath.TrimStart('/'), UriKind.Absolute, out uri))
                return DownloadResult.InvalidUri;
            try
            {
                // The folder is created first because WebClient.DownloadFile does not create
                // missing directories.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(item.LocalPath)));
                using (var client = new WebClient())
                {
                    client.DownloadFile(uri, item.LocalPath);
                }
                if (item.UnzipLocation != null)
                {
                    using (var zip = ZipFile.OpenRead(item.LocalPath))
                    {
                        foreach (var entry in zip.Entries)
                        {
                            // Entries with an empty Name are directory entries; extracting one
                            // would fail.
                            if (entry.Name.Length == 0) continue;
                            var target = Path.Combine(item.UnzipLocation, entry.FullName);
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            // Existing files are overwritten.
                            entry.ExtractToFile(target, true);
                        }
                    }
                }
                return DownloadResult.Success;
            }
            catch (WebException)
            {
                // Network and HTTP failures map to ResponseErr. A file that is not a valid zip
                // throws InvalidDataException and maps to IoErr. Any other exception reaches the
                // caller.
                return DownloadResult.ResponseErr;
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                return DownloadResult.IoErr;
            }
        }
    }
}
