/*
 * Runs the FTP file transfer class against a live FTP server, whose address and credentials come
 * from environment variables with local defaults. Each test gets a new temporary folder and a
 * random remote name, and the folder is deleted on dispose. Transfers go through files or through
 * a COM IStream adapter over a MemoryStream. The tests check the transfer's StatusCode after each
 * kind of call, the remote listing, and the argument checks on empty paths.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using FenteDor.ModernizedElectronicFiling.Ftp;
using Xunit;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace FenteDor.ModernizedElectronicFiling.Tests
{
    // Against the FTP server that .ci/ftp-server starts (FTP_HOST, FTP_PORT, FTP_USER, FTP_PASSWORD),
    // over FTPS as EnableSsl is by default; plain FTP where a test says so.
    public class FileTransferWebTests : IDisposable
    {
        /// <summary>
        /// Unique to each test instance; Dispose deletes it with all its contents.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A random name keeps the remote files of separate runs apart; the suffixes .a and .b make
        /// two names from it.
        /// </summary>
        private readonly string _name = Guid.NewGuid().ToString("N");

        public FileTransferWebTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Falls back to the given value when the environment variable is unset.
        /// </summary>
        private static string Setting(string name, string value)
        {
            return Environment.GetEnvironmentVariable(name) ?? value;
        }

        /// <summary>
        /// A given password replaces the configured one; the wrong-password test uses this.
        /// </summary>
        private static IFileTransfer CreateTransfer(string password = null)
        {
            IFileTransfer transfer = new FileTransferWeb();
            transfer.BaseUrl = "ftp://" + Setting("FTP_HOST", "127.0.0.1") + ":" + Setting("FTP_PORT", "2121") + "/";
            transfer.UserId = Setting("FTP_USER", "ftptest");
            transfer.Password = password ?? Setting("FTP_PASSWORD", "ftptest");
            return transfer;
        }

        [Fact]
        public void UploadListDownloadDelete_ThroughComStreamsAndFiles()
        {
            var transfer = CreateTransfer();
            byte[] content = Encoding.UTF8.GetBytes("Return 1040\r\nline two\n");
            var localFile = Path.Combine(_folder, "local.txt");
            File.WriteAllBytes(localFile, content);

            // StatusCode holds the code of the last call, which after a completed upload is
            // ClosingData (226).
            transfer.Upload(new MemoryIStream(new MemoryStream(content)), _name + ".a");
            transfer.UploadFile(localFile, _name + ".b");
            Assert.Equal((int)FtpStatusCode.ClosingData, transfer.StatusCode);
            var list = transfer.GetFileList("/");
            Assert.Contains(_name + ".a", list);
            Assert.Contains(_name + ".b", list);

            var received = new MemoryStream();
            // The downloads cross over: .b came from a file and is read into a stream, and .a came
            // from a stream and is written to a file. Both routes are checked byte for byte,
            // including the mixed CRLF and LF line ends.
            transfer.Download(_name + ".b", new MemoryIStream(received));
            Assert.Equal(content, received.ToArray());
            transfer.DownloadFile(_name + ".a", Path.Combine(_folder, "a.txt"));
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(_folder, "a.txt")));

            transfer.DeleteRemote(_name + ".a");
            transfer.DeleteRemote(_name + ".b");
            // After the deletes, StatusCode is FileActionOK (250).
            Assert.Equal((int)FtpStatusCode.FileActionOK, transfer.StatusCode);
            Assert.DoesNotContain(_name + ".a", transfer.GetFileList("/"));
        }

        [Fact]
        public void Upload_EmptyStream_SendsNothing_OverPlainFtp()
        {
            var transfer = CreateTransfer();
            transfer.EnableSsl = false;

            // An empty stream creates no remote file, so the name is missing from the listing
            // afterwards.
            transfer.Upload(new MemoryIStream(new MemoryStream()), _name);

            Assert.DoesNotContain(_name, transfer.GetFileList("/"));
        }

        [Fact]
        public void EmptyPaths_GiveTheirOwnErrors()
        {
            var transfer = CreateTransfer();
            var stream = new MemoryIStream(new MemoryStream());

            // Each remote-path argument is rejected under the name remotePath, whether it is empty
            // or null.
            foreach (var call in new Action[] { () => transfer.GetFileList(""), () => transfer.DeleteRemote(null),
                () => transfer.Upload(stream, ""), () => transfer.Download("", stream), () => transfer.UploadFile("x", ""), () => transfer.DownloadFile("", "x") })
            {
                var e = Assert.Throws<ArgumentException>(call);
                Assert.Equal("remotePath", e.ParamName);
                Assert.StartsWith("The remote path is empty.", e.Message);
            }
            // UploadFile takes the local path first and DownloadFile the remote path first, which
            // is why "x" swaps sides between the two lists.
            foreach (var call in new Action[] { () => transfer.UploadFile("", "x"), () => transfer.DownloadFile("x", null) })
            {
                var e = Assert.Throws<ArgumentException>(call);
                Assert.Equal("localPath", e.ParamName);
                Assert.StartsWith("The local path is empty.", e.Message);
            }
        }

        [Fact]
        public void WrongPassword_IsRefusedByTheServer()
        {
            var transfer = CreateTransfer("wrong" + _name);

            // The server's NotLoggedIn (530) reaches the test as a WebException whose response
            // carries the code. The transfer's StatusCode stays 0 after the failed call.
            var e = Assert.Throws<WebException>(() => transfer.GetFileList("/"));

            Assert.Equal(FtpStatusCode.NotLoggedIn, ((FtpWebResponse)e.Response).StatusCode);
            Assert.Equal(0, transfer.StatusCode);
        }

        // The desktop program's IStream, here over a MemoryStream.
        private class MemoryIStream : IStream
        {
            private readonly Stream _stream;

            public MemoryIStream(Stream stream)
            {
                _stream = stream;
            }

            /// <summary>
            /// Writes the number of bytes actually read into pcbRead; a read at the end of the
            /// stream writes 0.
            /// </summary>
            public void Read(byte[] pv, int cb, IntPtr pcbRead) { Marshal.WriteInt32(pcbRead, _stream.Read(pv, 0, cb)); }
            public void Write(byte[] pv, int cb, IntPtr pcbWritten) { _stream.Write(pv, 0, cb); }
            /// <summary>
            /// The COM seek origins 0, 1 and 2 match SeekOrigin Begin, Current and End, so a direct
            /// cast works.
            /// </summary>
            public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) { Marshal.WriteInt64(plibNewPosition, _stream.Seek(dlibMove, (SeekOrigin)dwOrigin)); }
            /// <summary>
            /// Only the size is reported; the other fields stay at their defaults.
            /// </summary>
            public void Stat(out STATSTG pstatstg, int grfStatFlag) { pstatstg = new STATSTG { cbSize = _stream.Length }; }
            public void SetSize(long libNewSize) { throw new NotImplementedException(); }
            public void Commit(int grfCommitFlags) { throw new NotImplementedException(); }
            public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { throw new NotImplementedException(); }
            public void Revert() { throw new NotImplementedException(); }
            public void LockRegion(long libOffset, long cb, int dwLockType) { throw new NotImplementedException(); }
            public void UnlockRegion(long libOffset, long cb, int dwLockType) { throw new NotImplementedException(); }
            public void Clone(out IStream ppstm) { throw new NotImplementedException(); }
        }
    }
}
