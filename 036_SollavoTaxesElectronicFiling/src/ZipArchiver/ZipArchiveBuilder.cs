/*
 * Builds a zip archive entirely in memory. Entries are added through ArchiveBuilderZip, which
 * writes into a private MemoryStream, and ToBytes or ToStream close the archive before handing the
 * result out.
 */
using System;
using System.IO;

namespace Sollavo.Taxes.ElectronicFiling.ZipArchiver
{
    public class ZipArchiveBuilder : IZipArchiveBuilder, IDisposable
    {
        private Sollavo.Aldeno.ArchiveUtils.Zip.ArchiveBuilderZip zipArchive;
        MemoryStream zipStream;
        /// <summary>
        /// Ensures the archive is closed only once, even when ToBytes and ToStream are both called.
        /// </summary>
        private bool closed = false;

        public ZipArchiveBuilder()
        {
            zipStream = new MemoryStream();
            zipArchive = new Sollavo.Aldeno.ArchiveUtils.Zip.ArchiveBuilderZip(zipStream);
        }   


        public void Add(string filename, Stream stream)
        {
            zipArchive.Add(filename, stream);
        }

        public void Add(string filename, byte[] bytes)
        {
            zipArchive.Add(filename, new MemoryStream(bytes));
        } 

        public byte[] ToBytes()
        {
            CloseZipArchive();
            byte[] zipData = new byte[zipStream.Length];
            zipStream.Position = 0;
            zipStream.Read(zipData, 0, (int)zipStream.Length);
            return zipData;
        }

        public long ByteCount()
        {
            // Does not close the archive, so it reports only what has been written to the stream
            // so far.
            return zipStream.Length;
        }

        private void CloseZipArchive()
        {
            if (!closed)
            {
                zipArchive.Close();
                closed = true;
            }

        }


        public Stream ToStream()
        {
            CloseZipArchive();
            this.zipStream.Position = 0;
            // Returns the builder's own stream, not a copy, so disposing the builder disposes the
            // stream the caller holds.
            return this.zipStream;
        }


        public void Dispose()
        {
            this.zipStream.Dispose();
        }
    }
}
