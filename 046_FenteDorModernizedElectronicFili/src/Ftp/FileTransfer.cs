/*
 * Moves files and directory listings between an FTP server and local streams, COM IStreams or disk
 * files using FtpWebRequest. FileTransfer adds Stream overloads to the members of the COM
 * interface, and FileTransferWeb implements all of them. Each public operation checks its
 * arguments, resolves the remote path through GetUri, builds a configured request with
 * CreateRequest and sets the FTP method; after the reply it records the status in shared fields
 * through SetStatus. The IStream and local-file variants wrap their target in a Stream and hand it
 * to the Stream overloads, so every transfer runs through the same two methods. StatusCode and
 * StatusDescription therefore describe only the last reply received.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;


using FenteDor.Interop.Core;


namespace FenteDor.ModernizedElectronicFiling.Ftp
{
    /// <summary>
    /// Abstract base that adds Stream-based Download and Upload overloads to the members
    /// IFileTransfer requires, so managed callers can pass a Stream without wrapping it as an
    /// IStream.
    /// </summary>
    public abstract class FileTransfer : IFileTransfer
    {
        public abstract void Download(string remotePath, Stream data);
        public abstract void Upload(Stream data, string remotePath);
        public abstract string[] GetFileList(string remotePath);
        public abstract void DeleteRemote(string remotePath);
        public abstract void Download(string remotePath, IStream data);
        public abstract void Upload(IStream data, string remotePath);
        public abstract void DownloadFile(string remotePath, string localPath);
        public abstract void UploadFile(string localPath, string remotePath);
        public abstract int StatusCode { get; }
        public abstract string StatusDescription { get; }
        public abstract bool KeepConnection { get; set; }
        public abstract bool EnableSsl { get; set; }
        public abstract string UserId { get; set; }
        public abstract string Password { get; set; }
        public abstract string BaseUrl { get; set; }
        public abstract bool Testing { get; set; }
    }

    public sealed class FileTransferWeb : FileTransfer
    {
        /// <summary>
        /// One credential object is shared by every request this instance builds; UserId and
        /// Password read and write it directly.
        /// </summary>
        NetworkCredential _credentials = new NetworkCredential();
        /// <summary>
        /// Set only by SetStatus. It stays at its default of 0 until a reply arrives, and it keeps
        /// the previous value when GetResponse throws.
        /// </summary>
        private FtpStatusCode _statusCode;
        private string _statusDescription;
        /// <summary>
        /// On by default, so requests use FTP over TLS unless a caller turns it off.
        /// </summary>
        private bool _enableSsl = true;
        private bool _keepConnection;
        private string _baseUri;
        private bool _testing;
        byte[] _buffer = new byte[10000];

        public FileTransferWeb()
        {

        }

        public FileTransferWeb(string userId, string password)
            : this()
        {
            // Domain is cleared so the credential carries only a user name and a password.
            _credentials.UserName = userId;
            _credentials.Password = password;
            _credentials.Domain = string.Empty;
        }

        public override string[] GetFileList(string remotePath)
        {
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            Uri uri = GetUri(remotePath);
            // An empty directory yields an empty array, not null.
            return InternalGetFileList(uri);
        }

        public override void DeleteRemote(string remotePath)
        {
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            Uri uri = GetUri(remotePath);
            FtpWebRequest request = CreateRequest(uri);
            request.Method = WebRequestMethods.Ftp.DeleteFile;
            // GetResponse sends the delete command. A failure reply comes back as a WebException,
            // so the status is recorded only on success.
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                SetStatus(response);
            }
        }

        public override void Download(string remotePath, Stream data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            Uri uri = GetUri(remotePath);
            FtpWebRequest request = CreateRequest(uri);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                Stream responseStream = response.GetResponseStream();
                // The status is recorded only after the whole remote file has been copied into
                // data.
                Utilities.Copy(responseStream, data);
                SetStatus(response);
            }
        }

        public override void Upload(Stream data, string remotePath)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            // A zero-length source sends nothing: no request is made and the previous status
            // stays. Reading Length needs a stream that reports its size.
            if (data.Length > 0)
            {
                Uri uri = GetUri(remotePath);
                FtpWebRequest request = CreateRequest(uri);
                request.Method = WebRequestMethods.Ftp.UploadFile;
                using (Stream ftpStream = request.GetRequestStream())
                {
                    // Rewinds so the whole stream is sent even if the caller left it at the end
                    // after writing it; the stream must therefore be seekable.
                    data.Position = 0;
                    Utilities.Copy(data, ftpStream);
                }
                // Disposing the request stream finishes the upload, and only then does GetResponse
                // return the server's final reply.
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    SetStatus(response);
                }
            }
        }

        public override void Upload(IStream data, string remotePath)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            // StreamAdapter presents the COM IStream as a Stream so the Stream overload does the
            // work, including its zero-length check.
            using (Stream item = new StreamAdapter(data))
            {
                Upload(item, remotePath);
            }
        }

        public override void Download(string remotePath, IStream data)
        {
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // The Stream overload writes the remote file through the adapter into the caller's
            // IStream.
            using (Stream item = new StreamAdapter(data))
            {
                Download(remotePath, item);
            }
        }

        public override void DownloadFile(string remotePath, string localPath)
        {
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            if (string.IsNullOrEmpty(localPath))
            {
                throw new ArgumentException(Resource.LocalPathIsEmpty, "localPath");
            }
            // File.Create creates localPath or truncates it, so an existing file is overwritten.
            using (FileStream fs = File.Create(localPath))
            {
                Download(remotePath, fs);
            }
        }

        public override void UploadFile(string localPath, string remotePath)
        {
            if (string.IsNullOrEmpty(localPath))
            {
                throw new ArgumentException(Resource.LocalPathIsEmpty, "localPath");
            }
            if (string.IsNullOrEmpty(remotePath))
            {
                throw new ArgumentException(Resource.RemotePathIsEmpty, "remotePath");
            }
            // Opened read-only. A FileStream is seekable and reports Length, which meets what
            // Upload(Stream) needs.
            using (FileStream fs = File.OpenRead(localPath))
            {
                Upload(fs, remotePath);
            }
        }

        public override int StatusCode
        {
            get
            {
                // Returns the FtpStatusCode number, for example 226 after a completed transfer, or
                // 0 before any reply.
                return (int)_statusCode;
            }
        }

        public override string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
        }

        public override bool KeepConnection
        {
            get
            {
                return _keepConnection;
            }
            set
            {
                _keepConnection = value;
            }
        }

        public override bool EnableSsl
        {
            get
            {
                return _enableSsl;
            }
            set
            {
                _enableSsl = value;
            }
        }

        public override string UserId
        {
            get
            {
                return _credentials.UserName;
            }
            set
            {
                _credentials.UserName = value;
            }
        }

        public override string Password
        {
            get
            {
                return _credentials.Password;
            }
            set
            {
                _credentials.Password = value;
            }
        }

        public override string BaseUrl
        {
            get
            {
                return _baseUri;
            }
            set
            {
                _baseUri = value;
            }
        }

        public override bool Testing
        {
            get
            {
                return _testing;
            }
            set
            {
                _testing = value;
            }
        }

        private FtpWebRequest CreateRequest(Uri uri)
        {
            // WebRequest.Create returns an FtpWebRequest only for ftp URIs; any other scheme fails
            // the cast.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
            request.Credentials = _credentials;
            // Binary mode transfers bytes unchanged. Passive mode has the client open the data
            // connection, and a null Proxy skips any default system proxy.
            request.UseBinary = true;
            request.EnableSsl = _enableSsl;
            request.Proxy = null;
            // KeepAlive decides whether the control connection stays open after this request so
            // the next one can reuse it.
            request.KeepAlive = _keepConnection;
            request.UsePassive = true;
            return request;
        }

        private string[] InternalGetFileList(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }
            List<string> list = new List<string>();
            FtpWebRequest request = CreateRequest(uri);
            // The listing returns names only, one per line, and each line becomes one array entry.
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    while (!sr.EndOfStream)
                    {
                        list.Add(sr.ReadLine());
                    }
                }
                // The status is taken after the listing has been read fully, while the response is
                // still open.
                SetStatus(response);
                return list.ToArray();
            }
        }

        /// <summary>
        /// The only place the status fields change; each operation that gets a reply calls it last.
        /// </summary>
        private void SetStatus(FtpWebResponse response)
        {
            _statusCode = response.StatusCode;
            _statusDescription = response.StatusDescription;
        }

        private Uri GetUri(string remotePath)
        {
            if (string.IsNullOrEmpty(_baseUri))
            {
                return new Uri(remotePath);
            }
            return new Uri(new Uri(_baseUri), remotePath);
        }
    }
}
