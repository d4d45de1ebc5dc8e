/*
 * Reads and writes arrays in a binary record stream, each prefixed by its element count as a 7-bit
 * encoded integer. Each write overload pairs with the matching read overload. A null array is
 * written as count 0 and reads back as an empty array, not as null. With the 7-bit encoding,
 * counts below 128 take one byte, and a count of 300 takes two bytes.
 */
namespace Sollavo.Runtime.Presentation.Records
{
    using System;
    using System.IO;

    public static class RecordHelper
    {
        public static T[] ReadArray<T>(BinaryReader reader, Func<BinaryReader, T> readFunc) where T : new()
        {
            // The count comes first, and exactly that many elements follow, each read by readFunc.
            var len = reader.Read7BitEncodedInt();
            var items = new T[len];
            for (var i = 0; i < len; i++)
                items[i] = readFunc(reader);
            return items;
        }

        /// <summary>
        /// Calls Read on each slot of the new array itself, instead of going through a delegate.
        /// </summary>
        public static T[] ReadArray<T>(BinaryReader reader) where T : IRecordReader, new()
        {
            var len = reader.Read7BitEncodedInt();
            var items = new T[len];
            for (var i = 0; i < len; i++)
                items[i].Read(reader);
            return items;
        }

        public static byte[] ReadArray(BinaryReader reader)
        {
            var len = reader.Read7BitEncodedInt();
            // The count is the number of raw bytes that follow. ReadBytes can return fewer bytes
            // if the stream ends early.
            return reader.ReadBytes(len);
        }

        public static void WriteArray<T>(BinaryWriter writer, T[] data) where T : IRecordWriter
        {
            // A null array counts as zero, so only the prefix is written.
            var len = data == null ? 0 : data.Length;
            writer.Write7BitEncodedInt(len);
            for (var i = 0; i < len; i++)
                data[i].Write(writer);
        }

        public static void WriteArray<T>(BinaryWriter writer, T[] data, Action<BinaryWriter, T> writeAction)
        {
            var len = data == null ? 0 : data.Length;
            writer.Write7BitEncodedInt(len);
            for (var i = 0; i < len; i++)
                writeAction(writer, data[i]);
        }

        public static void WriteArray(BinaryWriter writer, byte[] data)
        {
            var len = data == null ? 0 : data.Length;
            writer.Write7BitEncodedInt(len);
            // Without this check, writing a null byte array would fail after the zero prefix has
            // already been written.
            if (data != null)
                writer.Write(data);
        }
    }
}
