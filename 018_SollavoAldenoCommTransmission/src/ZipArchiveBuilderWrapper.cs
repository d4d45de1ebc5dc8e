/*
 * Builds a zip archive in memory. The constructor binds an ArchiveBuilderZip to a MemoryStream and
 * Add writes entries through that builder. ToBytes or ToStream first closes the builder once, then
 * returns the finished data. Dispose releases the underlying stream, which is the same object that
 * ToStream returns.
 */
using System;
using System.IO;
using Sollavo.Aldeno.ArchiveUtils.Zip;

namespace Sollavo.Aldeno.Comm.Transmission
{
    class ZipArchiveBuilderWrapper : IArchiveBuilderWrapper, IDisposable
    {
        private ArchiveBuilderZip zipArchive;

        private MemoryStream zipStream;

        bool closed;

        internal ZipArchiveBuilderWrapper()
        {
            this.zipStream = new MemoryStream();
            this.zipArchive = new ArchiveBuilderZip(this.zipStream);
        }

        #region IArchiveBuilderWrapper Members

        public void Add(string filename, Stream stream)
        {
            this.zipArchive.Add(filename, stream);
        }

        public void Add(string filename, byte[] bytes)
        {
            // Wraps the array in a MemoryStream, so both Add overloads feed the builder in the
            // same way.
            this.zipArchive.Add(filename, new MemoryStream(bytes));
        }

        public byte[] ToBytes()
        {
            CloseZipArchive();

            byte[] bytes = new byte[zipStream.Length];

            // Rewinds before reading, because writing left the position at the end of the stream.
            zipStream.Position = 0;
            zipStream.Read(bytes, 0, (int)zipStream.Length);
            return bytes;
        }

        /// <summary>
        /// The closed flag makes closing happen only once, so ToBytes and ToStream can each be
        /// called, in any order, without closing the builder twice.
        /// </summary>
        void CloseZipArchive()
        {
            if (!closed)
            {
                this.zipArchive.Close();
                closed = true;
            }
        }

        /// <summary>
        /// Returns the internal stream itself, not a copy. Disposing this wrapper also disposes the
        /// stream that was returned.
        /// </summary>
        public Stream ToStream()
        {
            CloseZipArchive();
            zipStream.Position = 0;
            return zipStream;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            zipStream.Dispose();
        }

        #endregion
    }
}
