using System;
using System.IO;
using System.Reflection;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Byte, text and stream helpers of the reader and writer. PDF text outside strings is
    /// single-byte, so characters and bytes map one to one.
    /// </summary>
    internal static class PDFUtils
    {
        public static string CurrentDllPath
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        public static byte[] GetBytes(string Text)
        {
            byte[] data = new byte[Text.Length];
            for (int i = 0; i < Text.Length; i++)
                data[i] = (byte)Text[i];
            return data;
        }

        public static string GetString(byte[] Data, int Offset, int Length)
        {
            char[] text = new char[Length];
            for (int i = 0; i < Length; i++)
                text[i] = (char)Data[Offset + i];
            return new string(text);
        }

        public static bool AreByteArraysEqual(byte[] First, byte[] Second)
        {
            if (First.Length != Second.Length)
                return false;
            return StartsWith(First, Second, 0);
        }

        /// <summary>
        /// True when Block holds Search at Offset.
        /// </summary>
        public static bool StartsWith(byte[] Search, byte[] Block, int Offset)
        {
            if (Offset + Search.Length > Block.Length)
                return false;
            for (int i = 0; i < Search.Length; i++)
                if (Block[Offset + i] != Search[i])
                    return false;
            return true;
        }

        /// <summary>
        /// The object an indirect object holds, else the object itself.
        /// </summary>
        public static PDFObject SolveIndirection(PDFObject Value)
        {
            while (Value is PDFIndirectObject)
                Value = ((PDFIndirectObject)Value).InnerPDFObject;
            return Value;
        }

        public static long CopyStream(Stream Source, Stream Destination)
        {
            return CopyStream(Source, Destination, long.MaxValue);
        }

        public static long CopyStream(Stream Source, Stream Destination, long Length)
        {
            return CopyStream(Source, Destination, Length, 65536);
        }

        /// <summary>
        /// Copies up to Length bytes from the current position, BlockSize at a time; returns how
        /// many were copied.
        /// </summary>
        public static long CopyStream(Stream Source, Stream Destination, long Length, int BlockSize)
        {
            byte[] block = new byte[BlockSize];
            long copied = 0;
            while (copied < Length)
            {
                int read = Source.Read(block, 0, (int)Math.Min(block.Length, Length - copied));
                if (read <= 0)
                    break;
                Destination.Write(block, 0, read);
                copied += read;
            }
            return copied;
        }
    }
}
