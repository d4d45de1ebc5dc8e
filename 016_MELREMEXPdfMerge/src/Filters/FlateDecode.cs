using System;
using System.Linq;
using System.IO;
using System.IO.Compression;

namespace MELREMEX.PdfMerge.Filters
{
    /// <summary>
    /// FlateDecode filter class
    /// </summary>
    public class FlateDecode : IPdfFilter
    {
        /// <summary>
        /// Stored as a byte, so the check against zero in Encode always passes.
        /// </summary>
        private byte compressionLevel;

        private FlateDecode()
        {
        }

        /// <summary>
        /// Builds a filter that applies  FlateDecode process on a PDF stream content
        /// </summary>
        /// <param name="CompressionLevel">SharpZipLib compression level from 0(Store) to 9(Max. compression)</param>
        public FlateDecode(byte CompressionLevel)
        {
            compressionLevel = CompressionLevel;
        }

        /// <summary>
        /// Demand if this class is a CODEC filter
        /// </summary>
        /// <returns>True if is a CODEC filter, false if not</returns>
        public bool IsCODEC()
        {
            return true;
        }

        /// <summary>
        /// Applies filter before write stream data, the data is encrypted with this logic
        /// </summary>
        /// <param name="SourceStream">Original PDF stream content</param>
        /// <param name="DestinationStream">New PDF stream content</param>
        public void Encode(Stream SourceStream, Stream DestinationStream)
        {
            // 64 * 128 = 8192 bytes per read.
            byte[] block = new byte[64 * 128];
            int len;

            // With SharpZipLib available the compressor writes its own header; otherwise the
            // branch below writes a two-byte header by hand.
            if ((0 <= compressionLevel) && SharpZipLibWrapper.CanUse)
            {
                //	No need to add the header, at least the SharpZipLib test files does not take it
                object dsSzl = SharpZipLibWrapper.SzlCreateCompressionStream(compressionLevel, block.Length, DestinationStream);

                while (true)
                {
                    len = SourceStream.Read(block, 0, block.Length);

                    if (len <= 0)
                        break;

                    SharpZipLibWrapper.SzlWrite(dsSzl, block, 0, len);
                }

                //	Finish in order to close the output stream (the real one) properly
                SharpZipLibWrapper.SzlFlush(dsSzl);
                SharpZipLibWrapper.SzlFinish(dsSzl);
                // The flush, finish, flush order is the same as in CommonDeflater.Finish; the
                // destination stream itself is not closed here.
                SharpZipLibWrapper.SzlFlush(dsSzl);
                block = null;
                dsSzl = null;
            }
            else
            {
                //	Generate header by hand in order to preserve stream level
                byte[] headerBuf;

                headerBuf = new byte[] { 0x78, 0x9C };
                DestinationStream.Write(headerBuf, 0, headerBuf.Length);
                uint adlerA = 1, adlerB = 0;

                //	Time to compress
                DeflateStream ds = new DeflateStream(DestinationStream, CompressionMode.Compress, true);

                while (true)
                {
                    len = SourceStream.Read(block, 0, block.Length);
                    for (int i = 0; i < len; i++) { adlerA = (adlerA + block[i]) % 65521; adlerB = (adlerB + adlerA) % 65521; }
                    // A final zero-length write happens before the loop ends; it adds no data.
                    ds.Write(block, 0, len);

                    if (0 >= len)
                        break;
                }

                // Closing the DeflateStream writes the last block and leaves DestinationStream
                // open.
                ds.Close();
                uint adler = (adlerB << 16) | adlerA;
                byte[] trailerBuf = new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler };
                DestinationStream.Write(trailerBuf, 0, trailerBuf.Length);
            }

        }

        /// <summary>
        /// Applies filter after read stream data, the data is unencrypted with this logic
        /// </summary>
        /// <param name="SourceStream">Original stream to unencrypt</param>
        /// <param name="DestinationStream">Destination (temporal ) stream, this is a MemoryStream</param>
        public void Decode(Stream SourceStream, Stream DestinationStream)
        {

            byte[] block = new byte[8192];

            // The DeflateStream is created before the position skips two bytes, so its first read
            // starts past the two-byte header.
            DeflateStream ds = new DeflateStream(SourceStream, CompressionMode.Decompress, true);
            long start = SourceStream.Position;
            SourceStream.Position += 2;

            while (true)
            {
                int ret = 0;
                try
                {
                    ret = ds.Read(block, 0, block.Length);
                }
                catch
                {
                    // The first failure retries once from the original position without skipping
                    // the header; start set to -1 marks that the retry has been used.
                    if (0 <= start)
                    {
                        ds = null;
                        SourceStream.Position = start;
                        // The retry stream is created without leaveOpen, so ds.Close at the end
                        // also closes SourceStream in that case.
                        ds = new DeflateStream(SourceStream, CompressionMode.Decompress);
                        start = -1;	//	Flag second try as already done
                        continue;
                    }

                    throw new Exception("Error decompressing stream");
                }

                DestinationStream.Write(block, 0, ret);

                // The zero-length write just above happens once at end of data and is harmless.
                if (0 >= ret)
                    break;
            }

            ds.Close();
        }

        public override string ToString()
        {
            return FullFilterName();
        }

        public static string FullFilterName()
        {
            return "FlateDecode";
        }
    }
}
