using System;
using System.IO;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.DataModel.Serialization;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A length on a page, kept as an integer count of the finest unit (full precision).
    /// </summary>
    public struct Dimension : IEquatable<Dimension>, IComparable<Dimension>
    {
        /// <summary>
        /// Full-precision units in an inch: a twip (1/1440 inch), so that points (20 units) and
        /// WPF's device-independent pixels (1/96 inch, 15 units) are whole counts.
        /// </summary>
        public const int UnitsPerInch = 1440;

        public static readonly Dimension Zero = new Dimension(0);

        private Dimension(int fullPrecision)
        {
            FullPrecision = fullPrecision;
        }

        public int FullPrecision { get; }

        public static Dimension FromFullPrecision(int value)
        {
            return new Dimension(value);
        }

        public static Dimension FromInches(double inches)
        {
            return new Dimension((int)Math.Round(inches * UnitsPerInch));
        }

        /// <summary>
        /// From typographic points, 72 to the inch.
        /// </summary>
        public static Dimension FromPoints(double points)
        {
            return FromInches(points / 72);
        }

        /// <summary>
        /// From WPF's device-independent pixels, 96 to the inch.
        /// </summary>
        public static Dimension FromWpf(double wpf)
        {
            return FromInches(wpf / 96);
        }

        /// <summary>
        /// From twips, Dimension's own unit; a fraction is rounded to the nearest twip (to even).
        /// </summary>
        public static Dimension FromTwips(double twips)
        {
            return new Dimension((int)Math.Round(twips));
        }

        /// <summary>
        /// From pixels of a device with dpi pixels to the inch.
        /// </summary>
        public static Dimension FromSpecifiedDpi(double pixels, int dpi)
        {
            return FromInches(pixels / dpi);
        }

        /// <summary>
        /// The longer of this and other.
        /// </summary>
        public Dimension Max(Dimension other)
        {
            return FullPrecision >= other.FullPrecision ? this : other;
        }

        public double Inches { get { return (double)FullPrecision / UnitsPerInch; } }

        /// <summary>
        /// In typographic points, 72 to the inch (20 twips).
        /// </summary>
        public double Points { get { return FullPrecision / 20.0; } }

        /// <summary>
        /// In WPF's device-independent pixels, 96 to the inch (15 twips).
        /// </summary>
        public double WpfUnits { get { return FullPrecision / 15.0; } }

        /// <summary>
        /// In pixels of a device with dpi pixels to the inch, unrounded.
        /// </summary>
        public double AtSpecifiedDpi(int dpi)
        {
            return Inches * dpi;
        }

        /// <summary>
        /// How many whole divisors fit, the rest left in remainder: 5/32 in by 4/32 in gives 1,
        /// remainder 1/32 in. The remainder takes the sign of this length.
        /// </summary>
        public int DivideWithRemainder(Dimension divisor, out Dimension remainder)
        {
            remainder = new Dimension(FullPrecision % divisor.FullPrecision);
            return FullPrecision / divisor.FullPrecision;
        }

        public static Dimension operator +(Dimension left, Dimension right) { return new Dimension(left.FullPrecision + right.FullPrecision); }

        public static Dimension operator -(Dimension left, Dimension right) { return new Dimension(left.FullPrecision - right.FullPrecision); }

        public static Dimension operator *(int left, Dimension right) { return new Dimension(left * right.FullPrecision); }

        /// <summary>
        /// Scaled, rounded to the nearest twip.
        /// </summary>
        public static Dimension operator *(Dimension left, double right) { return new Dimension((int)Math.Round(left.FullPrecision * right)); }

        /// <summary>
        /// Integer halving and the like truncate toward zero, as int division does.
        /// </summary>
        public static Dimension operator /(Dimension left, int right) { return new Dimension(left.FullPrecision / right); }

        /// <summary>
        /// The ratio of two lengths, e.g. a length over the length a scale maps to its pixels.
        /// </summary>
        public static double operator /(Dimension left, Dimension right) { return (double)left.FullPrecision / right.FullPrecision; }

        public static bool operator <(Dimension left, Dimension right) { return left.FullPrecision < right.FullPrecision; }

        public static bool operator >(Dimension left, Dimension right) { return left.FullPrecision > right.FullPrecision; }

        public static bool operator <=(Dimension left, Dimension right) { return left.FullPrecision <= right.FullPrecision; }

        public static bool operator >=(Dimension left, Dimension right) { return left.FullPrecision >= right.FullPrecision; }

        public int CompareTo(Dimension other) { return FullPrecision.CompareTo(other.FullPrecision); }

        public static bool operator ==(Dimension left, Dimension right) { return left.Equals(right); }

        public static bool operator !=(Dimension left, Dimension right) { return !left.Equals(right); }

        public bool Equals(Dimension other) { return FullPrecision == other.FullPrecision; }

        public override bool Equals(object obj) { return obj is Dimension && Equals((Dimension)obj); }

        public override int GetHashCode() { return FullPrecision; }

        public override string ToString() { return FullPrecision.ToString(); }
    }

    /// <summary>
    /// A rectangle on a page.
    /// </summary>
    public struct RectDimension : IEquatable<RectDimension>, IComparable<RectDimension>
    {
        /// <summary>
        /// The rectangle of a thing not placed yet: negative width and height.
        /// </summary>
        public static readonly RectDimension Invalid = new RectDimension(Dimension.Zero, Dimension.Zero, Dimension.FromFullPrecision(-1), Dimension.FromFullPrecision(-1));

        public RectDimension(RectDimension other)
            : this(other.Left, other.Top, other.Width, other.Height)
        {
        }

        /// <summary>
        /// A rectangle of the given size at the origin.
        /// </summary>
        public RectDimension(Dimension width, Dimension height)
            : this(Dimension.Zero, Dimension.Zero, width, height)
        {
        }

        public RectDimension(Dimension left, Dimension top, Dimension width, Dimension height)
            : this()
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public Dimension Left { get; set; }
        public Dimension Top { get; set; }
        public Dimension Width { get; set; }
        public Dimension Height { get; set; }

        public static RectDimension Create(Dimension left, Dimension top, Dimension width, Dimension height)
        {
            return new RectDimension(left, top, width, height);
        }

        /// <summary>
        /// The box two corner points span, whichever way round they are given.
        /// </summary>
        public static RectDimension Create(PointDimension corner1, PointDimension corner2)
        {
            Dimension left = corner1.X < corner2.X ? corner1.X : corner2.X;
            Dimension top = corner1.Y < corner2.Y ? corner1.Y : corner2.Y;
            Dimension right = corner1.X.Max(corner2.X);
            Dimension bottom = corner1.Y.Max(corner2.Y);
            return new RectDimension(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Whether the two share any area or edge; the right and bottom edges (Left + Width, Top +
        /// Height) count, so a line's zero-width box still meets the rectangle it crosses. An
        /// Invalid rectangle (negative size) meets nothing.
        /// </summary>
        public bool IntersectsWith(RectDimension other)
        {
            if (Width < Dimension.Zero || Height < Dimension.Zero || other.Width < Dimension.Zero || other.Height < Dimension.Zero)
                return false;
            return other.Left <= Left + Width && Left <= other.Left + other.Width
                   && other.Top <= Top + Height && Top <= other.Top + other.Height;
        }

        /// <summary>
        /// The smallest rectangle holding both; an Invalid one (negative size) adds nothing, so a
        /// union begun with Invalid is the first rectangle added.
        /// </summary>
        public RectDimension Union(RectDimension other)
        {
            if (other.Width < Dimension.Zero || other.Height < Dimension.Zero)
                return this;
            if (Width < Dimension.Zero || Height < Dimension.Zero)
                return other;
            Dimension left = Left < other.Left ? Left : other.Left;
            Dimension top = Top < other.Top ? Top : other.Top;
            Dimension right = (Left + Width).Max(other.Left + other.Width);
            Dimension bottom = (Top + Height).Max(other.Top + other.Height);
            return new RectDimension(left, top, right - left, bottom - top);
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

        /// <summary>
        /// Reading order: top, then left, then width and height.
        /// </summary>
        public int CompareTo(RectDimension other)
        {
            int comparison;
            if ((comparison = Top.CompareTo(other.Top)) != 0)
                return comparison;
            if ((comparison = Left.CompareTo(other.Left)) != 0)
                return comparison;
            if ((comparison = Width.CompareTo(other.Width)) != 0)
                return comparison;
            return Height.CompareTo(other.Height);
        }

        public static bool operator ==(RectDimension left, RectDimension right) { return left.Equals(right); }

        public static bool operator !=(RectDimension left, RectDimension right) { return !left.Equals(right); }
    }

    /// <summary>
    /// A row or column of a sheet view: its section, its index in the section and the record.
    /// </summary>
    public struct RowColId : IEquatable<RowColId>, IComparable<RowColId>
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

        /// <summary>
        /// View order: by section, then by the record the section repeats, then by the row or
        /// column within it.
        /// </summary>
        public int CompareTo(RowColId other)
        {
            int comparison;
            if ((comparison = Section.CompareTo(other.Section)) != 0)
                return comparison;
            if ((comparison = Record.CompareTo(other.Record)) != 0)
                return comparison;
            return Index.CompareTo(other.Index);
        }
    }

    /// <summary>
    /// A cell position in a sheet view: its row and its column.
    /// </summary>
    public struct ViewPosId : IEquatable<ViewPosId>, IComparable<ViewPosId>
    {
        public ViewPosId(RowColId rowPos, RowColId colPos)
        {
            RowPos = rowPos;
            ColPos = colPos;
        }

        public RowColId RowPos { get; }
        public RowColId ColPos { get; }

        /// <summary>
        /// The cell of the presentation model this view cell shows: its row and column index.
        /// </summary>
        public MatrixPos PresentationModelPosition { get { return MatrixPos.Create(RowPos.Index, ColPos.Index); } }

        /// <summary>
        /// The record this cell shows: a cell of an expanding section has its record on the axis
        /// the section expands along, and 0 on the other; a cell outside sections has 0.
        /// </summary>
        public int RecordNum { get { return RowPos.Record != 0 ? RowPos.Record : ColPos.Record; } }

        /// <summary>
        /// A grid cell's id, not a special one (CreateSpecial's section -1).
        /// </summary>
        public bool IsMatrixPos { get { return RowPos.Section != -1; } }

        /// <summary>
        /// Whether both cells lie in one block of the view: the same section and record on each
        /// axis (a merged range is laid out only within one repetition of its section).
        /// </summary>
        public bool InSameBlock(ViewPosId other)
        {
            return RowPos.Section == other.RowPos.Section && RowPos.Record == other.RowPos.Record
                   && ColPos.Section == other.ColPos.Section && ColPos.Record == other.ColPos.Record;
        }

        /// <summary>
        /// Row-major, as MatrixPos: the row decides first, then the column.
        /// </summary>
        public int CompareTo(ViewPosId other)
        {
            int comparison = RowPos.CompareTo(other.RowPos);
            return comparison != 0 ? comparison : ColPos.CompareTo(other.ColPos);
        }

        /// <summary>
        /// The id of a thing that is no grid cell (a graphic, a free-placed cell): section -1,
        /// which no layout section has, the kind as the index and the thing's own two numbers as
        /// the records.
        /// </summary>
        public static ViewPosId CreateSpecial(byte kind, int id, int subId = 0)
        {
            return new ViewPosId(new RowColId(-1, kind, id), new RowColId(-1, kind, subId));
        }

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

    /// <summary>
    /// Lengths travel as their full-precision int (a BinaryWriter's are in System.IO).
    /// </summary>
    public static class LayoutBinaryExtensions
    {
        public static void Write(this IStreamWriter<CalcValue> writer, Dimension dimension)
        {
            writer.Write(dimension.FullPrecision);
        }

        public static Dimension ReadDimension(this IStreamReader<CalcValue> reader)
        {
            return Dimension.FromFullPrecision(reader.ReadInt());
        }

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
