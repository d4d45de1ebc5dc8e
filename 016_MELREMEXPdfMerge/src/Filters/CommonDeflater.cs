/*
 * Compresses data written in pieces into a zlib-format stream on a caller-given base stream. It
 * uses the SharpZipLib wrapper when that reports it can be used. Otherwise it uses DeflateStream
 * with a hand-written two-byte header and an Adler-32 trailer. Callers construct it, call Write
 * any number of times, then call Finish once; Finish writes the checksum after the compressed
 * data.
 */
using System.IO;
using System.IO.Compression;

namespace MELREMEX.PdfMerge.Filters
{
    public class CommonDeflater
    {
        /// <summary>
        /// Set only when the wrapper path is chosen; every method tests it for null to pick the
        /// SharpZipLib path or the DeflateStream path.
        /// </summary>
        object dsSzl;
        DeflateStream ds;
        Stream outStream;
        /// <summary>
        /// Running Adler-32 of every byte given to Write on the DeflateStream path; the initial 1
        /// means low sum 1, high sum 0.
        /// </summary>
        uint adler = 1;

        public CommonDeflater(Stream baseStream, int CompressionLevel)
        {
            if (SharpZipLibWrapper.CanUse)
            {
                //	No header needed
                dsSzl = SharpZipLibWrapper.SzlCreateCompressionStream(CompressionLevel, 8192, baseStream);
            }
            else
            {
                //	Generate header by hand in order to preserve stream level
                baseStream.Write(new byte[] { 0x78, 0x9C }, 0, 2);
                // leaveOpen is true so closing ds in Finish leaves baseStream open for the
                // trailer.
                ds = new DeflateStream(baseStream, CompressionMode.Compress, true);
                outStream = baseStream;
            }
        }

        public void Write(byte[] block, int offset, int size)
        {
            if (null != dsSzl)
                SharpZipLibWrapper.SzlWrite(dsSzl, block, offset, size);
            else
            {
                UpdateAdler(block, offset, size);
                ds.Write(block, offset, size);
            }
        }

        public void Flush()
        {
            if (null != dsSzl)
                SharpZipLibWrapper.SzlFlush(dsSzl);
            else
                ds.Flush();
        }

        public void Finish()
        {
            if (null != dsSzl)
            {
                SharpZipLibWrapper.SzlFlush(dsSzl);
                SharpZipLibWrapper.SzlFinish(dsSzl);
                SharpZipLibWrapper.SzlFlush(dsSzl);
            }
            else
            {
                ds.Flush();
                ds.Close();
                // The checksum is written big-endian after the deflate data.
                outStream.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
            }
        }

        private void UpdateAdler(byte[] block, int offset, int size)
        {
            // Both sums stay modulo 65521; from the initial 1, one byte of value 10 gives a=11,
            // b=11, so adler becomes (11<<16)|11.
            uint a = adler & 0xFFFF, b = adler >> 16;
            for (int i = offset; i < offset + size; i++)
            {
                a = (a + block[i]) % 65521;
                b = (b + a) % 65521;
            }
            adler = (b << 16) | a;
        }
    }
}
