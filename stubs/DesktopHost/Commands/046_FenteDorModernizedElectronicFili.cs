using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using FenteDor.ModernizedElectronicFiling.Ftp;

namespace DesktopHost
{
    /// <summary>
    /// The FTP calls the desktop program makes through 046's FileTransferWeb, against the FTP server
    /// that .ci/ftp-server starts: FTP_HOST (127.0.0.1), FTP_PORT (2121), FTP_USER (ftptest),
    /// FTP_PASSWORD (ftptest), FTP_SSL (true: FTPS, as EnableSsl is by default). Upload and Download hand in an IStream over a local
    /// file, as the desktop program hands in one of its own. Each prints the server's last status.
    /// </summary>
    public static class ModernizedElectronicFilingCommands
    {
        private static string Setting(string name, string value)
        {
            return Environment.GetEnvironmentVariable(name) ?? value;
        }

        private static int Run(Action<IFileTransfer> call)
        {
            IFileTransfer transfer = new FileTransferWeb();
            transfer.BaseUrl = "ftp://" + Setting("FTP_HOST", "127.0.0.1") + ":" + Setting("FTP_PORT", "2121") + "/";
            transfer.UserId = Setting("FTP_USER", "ftptest");
            transfer.Password = Setting("FTP_PASSWORD", "ftptest");
            transfer.EnableSsl = bool.Parse(Setting("FTP_SSL", "true"));
            try
            {
                call(transfer);
            }
            catch (Exception e) when (e is ArgumentException || e is System.Net.WebException)
            {
                Console.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
                return 1;
            }
            Console.WriteLine("StatusCode={0} StatusDescription={1}", transfer.StatusCode, (transfer.StatusDescription ?? "").Trim());
            return 0;
        }

        /// <summary>FtpList RemotePath</summary>
        public static int FtpList(string[] args)
        {
            return Run(t => Array.ForEach(t.GetFileList(args[0]), Console.WriteLine));
        }

        /// <summary>FtpDelete RemotePath</summary>
        public static int FtpDelete(string[] args)
        {
            return Run(t => t.DeleteRemote(args[0]));
        }

        /// <summary>FtpUpload LocalFile RemotePath: sends the file through an IStream over it.</summary>
        public static int FtpUpload(string[] args)
        {
            using (var file = File.OpenRead(args[0]))
            {
                return Run(t => t.Upload(new FileIStream(file), args[1]));
            }
        }

        /// <summary>FtpDownload RemotePath LocalFile: receives into an IStream over the new file.</summary>
        public static int FtpDownload(string[] args)
        {
            using (var file = File.Create(args[1]))
            {
                return Run(t => t.Download(args[0], new FileIStream(file)));
            }
        }

        /// <summary>FtpUploadFile LocalPath RemotePath</summary>
        public static int FtpUploadFile(string[] args)
        {
            return Run(t => t.UploadFile(args[0], args[1]));
        }

        /// <summary>FtpDownloadFile RemotePath LocalPath</summary>
        public static int FtpDownloadFile(string[] args)
        {
            return Run(t => t.DownloadFile(args[0], args[1]));
        }

        /// <summary>The desktop program's IStream over a local file.</summary>
        private class FileIStream : IStream
        {
            private readonly Stream _file;

            public FileIStream(Stream file)
            {
                _file = file;
            }

            public void Read(byte[] pv, int cb, IntPtr pcbRead)
            {
                int read = _file.Read(pv, 0, cb);
                if (pcbRead != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt32(pcbRead, read);
            }

            public void Write(byte[] pv, int cb, IntPtr pcbWritten)
            {
                _file.Write(pv, 0, cb);
                if (pcbWritten != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt32(pcbWritten, cb);
            }

            public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
            {
                long position = _file.Seek(dlibMove, (SeekOrigin)dwOrigin);
                if (plibNewPosition != IntPtr.Zero) System.Runtime.InteropServices.Marshal.WriteInt64(plibNewPosition, position);
            }

            public void SetSize(long libNewSize) { _file.SetLength(libNewSize); }
            public void Commit(int grfCommitFlags) { _file.Flush(); }
            public void Stat(out STATSTG pstatstg, int grfStatFlag) { pstatstg = new STATSTG { type = 2, cbSize = _file.Length }; }
            public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { throw new NotImplementedException(); }
            public void Revert() { throw new NotImplementedException(); }
            public void LockRegion(long libOffset, long cb, int dwLockType) { throw new NotImplementedException(); }
            public void UnlockRegion(long libOffset, long cb, int dwLockType) { throw new NotImplementedException(); }
            public void Clone(out IStream ppstm) { throw new NotImplementedException(); }
        }
    }
}
