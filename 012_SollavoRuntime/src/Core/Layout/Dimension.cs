using System;
using System.IO;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A length on a page, kept as an integer count of the finest unit (full precision).
    /// </summary>
    public struct Dimension : IEquatable<Dimension>
    {
        private Dimension(int fullPrecision)
        {
            FullPrecision = fullPrecision;
        }

        public int FullPrecision { get; }

        public static Dimension FromFullPrecision(int value)
        {
            return new Dimension(value);
        }

        public bool Equals(Dimension other) { return FullPrecision == other.FullPrecision; }

        public override bool Equals(object obj) { return obj is Dimension && Equals((Dimension)obj); }

        public override int GetHashCode() { return FullPrecision; }

        public override string ToString() { return FullPrecision.ToString(); }
    }

    /// <summary>
    /// A rectangle on a page.
    /// </summary>
    public struct RectDimension : IEquatable<RectDimension>
    {
        private RectDimension(Dimension left, Dimension top, Dimension width, Dimension height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public Dimension Left { get; }
        public Dimension Top { get; }
        public Dimension Width { get; }
        public Dimension Height { get; }

        public static RectDimension Create(Dimension left, Dimension top, Dimension width, Dimension height)
        {
            return new RectDimension(left, top, width, height);
        }

        /// <summary>
        /// Mixes the four lengths into an FNV hash begun with seed.
        /// </summary>
        public uint CombineHashCode(uint seed)
        {
            uint hash = seed;
            hash = (hash ^ (uint)Left.FullPrecision) * 16777619u;
            hash = (hash ^ (uint)Top.FullPrecision) * 16777619u;
            hash = (hash ^ (uint)Width.FullPrecision) * 16777619u;
            return (hash ^ (uint)Height.FullPrecision) * 16777619u;
        }

        public bool Equals(RectDimension other)
        {
            return Left.Equals(other.Left) && Top.Equals(other.Top) && Width.Equals(other.Width) && Height.Equals(other.Height);
        }

        public override bool Equals(object obj) { return obj is RectDimension && Equals((RectDimension)obj); }

        public override int GetHashCode() { return (int)CombineHashCode(2166136261u); }
    }

    /// <summary>
    /// A row or column of a sheet view: its section, its index in the section and the record.
    /// </summary>
    public struct RowColId : IEquatable<RowColId>
    {
        public RowColId(int section, int index, int record)
        {
            Section = section;
            Index = index;
            Record = record;
        }

        public int Section { get; }
        public int Index { get; }
        public int Record { get; }

        public bool Equals(RowColId other) { return Section == other.Section && Index == other.Index && Record == other.Record; }

        public override bool Equals(object obj) { return obj is RowColId && Equals((RowColId)obj); }

        public override int GetHashCode() { return (Section * 397 ^ Index) * 397 ^ Record; }
    }

    /// <summary>
    /// A cell position in a sheet view: its row and its column.
    /// </summary>
    public struct ViewPosId : IEquatable<ViewPosId>
    {
        public ViewPosId(RowColId rowPos, RowColId colPos)
        {
            RowPos = rowPos;
            ColPos = colPos;
        }

        public RowColId RowPos { get; }
        public RowColId ColPos { get; }

        /// <summary>
        /// Mixes the six parts into an FNV hash begun with seed.
        /// </summary>
        public uint CombineHashCode(uint seed)
        {
            uint hash = seed;
            foreach (int part in new[] { RowPos.Section, RowPos.Index, RowPos.Record, ColPos.Section, ColPos.Index, ColPos.Record })
                hash = (hash ^ (uint)part) * 16777619u;
            return hash;
        }

        public bool Equals(ViewPosId other) { return RowPos.Equals(other.RowPos) && ColPos.Equals(other.ColPos); }

        public override bool Equals(object obj) { return obj is ViewPosId && Equals((ViewPosId)obj); }

        public override int GetHashCode() { return RowPos.GetHashCode() * 397 ^ ColPos.GetHashCode(); }
    }

    public static class LayoutBinaryExtensions
    {
        public static void Write(this BinaryWriter writer, RectDimension rect)
        {
            writer.Write(rect.Left.FullPrecision);
            writer.Write(rect.Top.FullPrecision);
            writer.Write(rect.Width.FullPrecision);
            writer.Write(rect.Height.FullPrecision);
        }

        public static RectDimension ReadRectDimension(this BinaryReader reader)
        {
            var left = Dimension.FromFullPrecision(reader.ReadInt32());
            var top = Dimension.FromFullPrecision(reader.ReadInt32());
            var width = Dimension.FromFullPrecision(reader.ReadInt32());
            return RectDimension.Create(left, top, width, Dimension.FromFullPrecision(reader.ReadInt32()));
        }
    }
}
