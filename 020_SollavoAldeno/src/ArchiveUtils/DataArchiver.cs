using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Ionic.Zip;

namespace Sollavo.Aldeno.ArchiveUtils
{
    /// <summary>
    /// Keeps a DotNetZip archive in memory. The byte array is only a snapshot and is rebuilt on
    /// each GetArchive call, so entries added later are not in an array returned earlier.
    /// </summary>
    public class DataArchiver : IDisposable
    {
        #region Private Members

        /// <summary>
        /// Safely disposes managed and unmanaged resources.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Encapsulated Zip File
        /// </summary>
        private ZipFile _zip;

        /// <summary>
        /// Encapsulated Archive
        /// </summary>
        private byte[] _archive;
        #endregion

        #region Construction and Overrides

        /// <summary>
        /// Initialize Data Archiver by Creating a new Zip encapsulated archive
        /// </summary>
        public DataArchiver()
        {
            // A null archive starts an empty zip rather than failing.
            SetArchive(null);
        }

        /// <summary>
        /// Initialize Data Archiver by passing in an existing archive, and
        /// loading the contents in memory.
        /// </summary>
        /// <param name="archive">Compressed archive file.</param>
        public DataArchiver(byte[] archive)
        {
            SetArchive(archive);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Check to see if the archive contains a specified file
        /// </summary>
        /// <param name="fileName">File name in archive</param>
        /// <returns>True if file exists</returns>
        public bool ContainsItem(string fileName)
        {
            // Throws NullReferenceException once the object is disposed, because _zip is set to
            // null then.
            return _zip.ContainsEntry(fileName);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or Sets the Encapsulated Archive.
        /// </summary>
        /// <value>
        /// Encapsulated compressed archive.
        /// </value>
        public byte[] Archive
        {
            // Each read saves and serialises the whole archive again, so read it once and keep the
            // result when it is used several times.
            get
            {
                // Return a compressed archive
                return GetArchive();
            }
            // Setting the property replaces the current contents. Entries added before and not yet
            // read back through GetArchive are dropped.
            set
            {
                // Reset the archive
                SetArchive(value);
            }
        }

        /// <summary>
        /// Returns encapsulated file as an archive.
        /// </summary>
        /// <returns>Archive contents in a byte-array.</returns>
        public byte[] GetArchive()
        {
            // The stream is sized by the save itself. StreamToBytes then copies it from position
            // 0, whatever position Save leaves it at.
            var stream = new MemoryStream();
            // Save file to stream
            _zip.Save(stream);

            // Convert stream to array
            _archive = StreamToBytes(stream);

            // Return archive
            return _archive;
        }

        /// <summary>
        /// Initialize a Data Archiver object by passing an existing archive
        /// </summary>
        /// <param name="value">Archive to initialize with</param>
        public void SetArchive(byte[] value)
        {
            // The given array is kept as the snapshot, so the bytes the caller passed in are what
            // the Archive getter shows until the next save.
            _archive = value;

            // Convert archive to stream
            var archiveStream = (_archive == null) ? new MemoryStream() : new MemoryStream(_archive);
            // Both null and a zero-length array give an empty ZipFile. Any other bytes are parsed
            // by ZipFile.Read, which throws if they are not a zip archive.
            _zip = archiveStream.Length == 0
                ? new ZipFile()
                : ZipFile.Read(archiveStream);
        }

        /// <summary>
        /// Number of items in the file archive
        /// </summary>
        /// <value>The count.</value>
        public int Count { get { return _zip.Count; } }

        /// <summary>
        /// Add a file entry to the zip file
        /// </summary>
        /// <param name="fileName">New file name</param>
        /// <param name="entry">File contents in byte array</param>
        public void AddEntry(string fileName, byte[] entry)
        {
            // The bytes become the entry contents. DotNetZip throws if an entry with the same name
            // is already present.
            _zip.AddEntry(fileName, entry);
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Converts a stream into an Array of Bytes
        /// </summary>
        /// <param name="inputStream">MemoryStream to convert to array</param>
        /// <returns>Byte array</returns>
        private static byte[] StreamToBytes(Stream inputStream)
        {
            // The array size comes from a long cast to int, so streams over int.MaxValue bytes
            // can't be turned into one array.
            var outputBytes = new byte[inputStream.Length];
            inputStream.Position = 0;
            inputStream.Read(outputBytes, 0, (int)inputStream.Length);
            return outputBytes;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by the DataArchiver object.
        /// </summary>
        /// <remarks>
        /// Call <see cref="M:IDisposable.Dispose"/> when you are finished using the DataArchiver. The
        /// <see cref="M:IDisposable.Dispose"/> method leaves the DataArchiver in an unusable state. After
        /// calling <see cref="M:IDisposable.Dispose"/>, you must release all references to the
        /// DataArchiver so the garbage collector can reclaim the memory that the
        /// DataArchiver was occupying.</remarks>
        public void Dispose()
        {
            // Runs the shared cleanup with disposing set, so the wrapped ZipFile is disposed as
            // well.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference.
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (this._disposed)
            {
                // A second Dispose call is a no-op.
                return;
            }
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                // Dispose managed resources.
                if (_zip != null)
                {
                    // Destroy all Encapsulated Zip Files
                    _zip.Dispose();
                }
            }
            // If disposing is false,
            // only the following code is executed.
            _zip = null;
            // Clearing both fields after disposal means later calls fail at once and don't use a
            // disposed ZipFile.
            _archive = null;

            // Note disposing has been done.
            _disposed = true;
        }
        #endregion
    }
}
