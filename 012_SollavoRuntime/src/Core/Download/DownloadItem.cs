using System;

namespace Sollavo.Core.Download
{
    public enum DownloadResult
    {
        Success,
        Failed,
        BadChecksum,
        InvalidUri,
        InvalidUriSecurity,
        ResponseErr,
        IoErr
    }

    /// <summary>
    /// One file to fetch: its path on the server, relative to the server's base address, and the
    /// local file it is saved to. With UnzipLocation set, the saved file is a zip unpacked there.
    /// Result stays Failed until the item has been downloaded.
    /// </summary>
    public class DownloadItem
    {
        public DownloadItem(string serverPath, string localPath, uint size)
        {
            ServerPath = serverPath;
            LocalPath = localPath;
            Name = serverPath;
            Result = DownloadResult.Failed;
        }

        public string ServerPath { get; private set; }

        public string LocalPath { get; private set; }

        public string Name { get; set; }

        public string UnzipLocation { get; set; }

        public DownloadResult Result { get; set; }
    }

    public class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(DownloadItem item, int completed, int total)
        {
            Item = item;
            Completed = completed;
            Total = total;
        }

        public DownloadItem Item { get; private set; }

        public int Completed { get; private set; }

        public int Total { get; private set; }
    }
}
