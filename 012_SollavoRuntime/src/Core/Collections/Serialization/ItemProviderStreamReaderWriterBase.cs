using System;
using System.Linq;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.DataModel.Serialization;

namespace Sollavo.Core.Collections.Serialization
{
    /// <summary>
    /// Reads the items of an item provider from a value stream: a count, then key and item for each.
    /// </summary>
    public abstract class ItemProviderStreamReaderBase<TValue, TKey, TItem> : IIdentifiableItemReader<TKey, TItem>
        where TKey : IComparable<TKey>, IEquatable<TKey>
        where TItem : IIdentifiable<TKey>
    {
        protected ItemProviderStreamReaderBase(IStreamReader<TValue> reader)
        {
            Reader = reader;
        }

        public IStreamReader<TValue> Reader { get; }

        public int ReadCount()
        {
            return Reader.ReadInt();
        }

        public abstract TKey ReadKey();

        public abstract void ReadItem(TItem item);
    }

    public abstract class ItemProviderStreamWriterBase<TValue, TKey, TItem> : IIdentifiableItemWriter<TKey, TItem>
        where TKey : IComparable<TKey>, IEquatable<TKey>
        where TItem : IIdentifiable<TKey>
    {
        protected ItemProviderStreamWriterBase(IStreamWriter<TValue> writer)
        {
            Writer = writer;
        }

        public IStreamWriter<TValue> Writer { get; }

        public void WriteCount(int count)
        {
            Writer.Write(count);
        }

        public abstract void WriteKey(TKey key);

        public abstract void WriteItem(TItem item);
    }

    /// <summary>
    /// Reads the items of a matrix from a value stream: a count, then the position and the item
    /// of each. The matrix gives the positions, so the items need not know theirs.
    /// </summary>
    public abstract class MatrixItemReaderBase<TValue, TItem> : IMatrixItemReader<TItem>
    {
        protected MatrixItemReaderBase(IStreamReader<TValue> reader)
        {
            Reader = reader;
        }

        public IStreamReader<TValue> Reader { get; }

        public int ReadCount()
        {
            return Reader.ReadInt();
        }

        public MatrixPos ReadKey()
        {
            int row = Reader.ReadInt();
            return new MatrixPos(row, Reader.ReadInt());
        }

        public abstract void ReadItem(TItem item);

        /// <summary>
        /// Reads what MatrixItemWriterBase.Write wrote into the matrix.
        /// </summary>
        public void Read(IMatrix<TItem> matrix)
        {
            int count = ReadCount();
            for (int i = 0; i < count; i++)
                ReadItem(matrix.GetOrCreateItem(ReadKey()));
        }
    }

    public abstract class MatrixItemWriterBase<TValue, TItem> : IMatrixItemWriter<TItem>
    {
        protected MatrixItemWriterBase(IStreamWriter<TValue> writer)
        {
            Writer = writer;
        }

        public IStreamWriter<TValue> Writer { get; }

        public void WriteCount(int count)
        {
            Writer.Write(count);
        }

        public void WriteKey(MatrixPos key)
        {
            Writer.Write(key.Row);
            Writer.Write(key.Column);
        }

        public abstract void WriteItem(TItem item);

        /// <summary>
        /// Whether an item of the matrix is written at all.
        /// </summary>
        public abstract bool ShouldWriteItem(TItem item);

        /// <summary>
        /// Writes the count of the items to write, then each one's position and the item, row by
        /// row.
        /// </summary>
        public void Write(IMatrix<TItem> matrix)
        {
            var items = matrix.ItemsWithPosition().Where(item => ShouldWriteItem(item.Item)).ToList();
            WriteCount(items.Count);
            foreach (var item in items)
            {
                WriteKey(item.Position);
                WriteItem(item.Item);
            }
        }
    }

    public static class IdentifiableItemReaderWriterExtensions
    {
        /// <summary>
        /// Writes the count, then each item's key and item, in key order.
        /// </summary>
        public static void Write<TKey, TItem>(this IIdentifiableItemWriter<TKey, TItem> writer, IItemProvider<TKey, TItem> items)
            where TKey : IComparable<TKey>, IEquatable<TKey>
            where TItem : IIdentifiable<TKey>
        {
            writer.WriteCount(items.Count);
            foreach (var pair in items.SortedItemsWithKey)
            {
                writer.WriteKey(pair.Key);
                writer.WriteItem(pair.Value);
            }
        }

        /// <summary>
        /// Reads what Write wrote into the provider, creating each item by its key.
        /// </summary>
        public static void Read<TKey, TItem>(this IIdentifiableItemReader<TKey, TItem> reader, IItemProvider<TKey, TItem> items)
            where TKey : IComparable<TKey>, IEquatable<TKey>
            where TItem : IIdentifiable<TKey>
        {
            int count = reader.ReadCount();
            for (int i = 0; i < count; i++)
            {
                bool created;
                reader.ReadItem(items.GetOrCreateItem(reader.ReadKey(), out created));
            }
        }
    }
}
