using System;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A point on a page: its X and Y as page lengths.
    /// </summary>
    public struct PointDimension : IEquatable<PointDimension>
    {
        public PointDimension(Dimension x, Dimension y)
            : this()
        {
            X = x;
            Y = y;
        }

        public Dimension X { get; set; }
        public Dimension Y { get; set; }

        public bool Equals(PointDimension other) { return X.Equals(other.X) && Y.Equals(other.Y); }

        public override bool Equals(object obj) { return obj is PointDimension && Equals((PointDimension)obj); }

        public override int GetHashCode() { return X.GetHashCode() * 397 ^ Y.GetHashCode(); }
    }
}
