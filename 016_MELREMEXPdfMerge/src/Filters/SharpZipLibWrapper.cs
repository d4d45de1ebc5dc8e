/*
 * Loads ICSharpCode.SharpZipLib.dll from PDFUtils.CurrentDllPath at run time and reaches its
 * deflate output stream through reflection, so the library is looked up only when CanUse is read.
 * Reading CanUse is what fills the static Type and MethodInfo fields. The create, write, flush and
 * finish helpers use those fields without checking them, so callers must see CanUse return true
 * first. The outcome is cached, so the load is attempted once per process.
 */
#region Using Directives

using System;
using System.IO;
using System.Reflection;

#endregion

namespace MELREMEX.PdfMerge.Filters
{
    internal static class SharpZipLibWrapper
    {
        /// <summary>
        /// Null means the load has not been tried yet; after the first read of CanUse it holds the
        /// cached true or false.
        /// </summary>
        private static bool? canUse = null;

        public static bool CanUse
        {
            get
            {
                if (null == canUse)
                {
                    try
                    {
                        assembly = Assembly.LoadFrom(Path.Combine(PDFUtils.CurrentDllPath, "ICSharpCode.SharpZipLib.dll"));
                        if (null == assembly)
                        {
                            canUse = false;
                            return false;
                        }

                        // If the stream type is not found, the GetMethod calls below throw, and
                        // the catch records false.
                        objTypeStream = assembly.GetType("ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream");
                        objTypeDeflater = assembly.GetType("ICSharpCode.SharpZipLib.Zip.Compression.Deflater");
                        miWrite = objTypeStream.GetMethod("Write");
                        miFlush = objTypeStream.GetMethod("Flush");
                        miFinish = objTypeStream.GetMethod("Finish");

                        if (null == objTypeDeflater ||
                            null == objTypeStream ||
                            null == miWrite ||
                            null == miFinish ||
                            null == miFlush)
                        {
                            canUse = false;
                            return false;
                        }

                        canUse = true;
                    }
                    catch { canUse = false; }
                }

                if (canUse == true)
                    return true;
                else
                    return false;
            }
        }

        private static Type objTypeStream;
        private static Type objTypeDeflater;
        private static Assembly assembly;
        private static MethodInfo miWrite;
        private static MethodInfo miFinish;
        private static MethodInfo miFlush;

        public static object SzlCreateCompressionStream(int CompressionLevel, int BlockSize, Stream baseStream)
        {
            object o;

            // Both objects are built from runtime argument types: a Deflater from the level, then
            // the output stream from the base stream, that Deflater and the block size.
            o = Activator.CreateInstance(objTypeDeflater, CompressionLevel);

            return Activator.CreateInstance(objTypeStream, baseStream, o, BlockSize);
        }

        public static void SzlWrite(object szlStream, byte[] data, int offset, int size)
        {
            miWrite.Invoke(szlStream, new object[] { data, offset, size });
        }

        public static void SzlFlush(object szlStream)
        {
            miFlush.Invoke(szlStream, null);
        }
        public static void SzlFinish(object szlStream)
        {
            miFinish.Invoke(szlStream, null);
        }
    }
}
