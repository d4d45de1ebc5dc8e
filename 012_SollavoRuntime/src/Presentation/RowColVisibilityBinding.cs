/*
 * Holds one row or column position, given by axis and index, together with a uniform id path, and
 * gives it value semantics. Equality and hashing use all three properties, and ordering sorts by
 * axis, then index, then binding path, so instances can serve as dictionary keys or be kept
 * sorted. Only the constructor sets the properties, so a stored instance's key does not change
 * afterwards.
 */
namespace Sollavo.Runtime.Presentation
{
    using System;
    using Sollavo.Core;
    using Sollavo.Core.Matrix;
    using Sollavo.Core.UniformId;

    public class RowColVisibilityBinding : IEquatable<RowColVisibilityBinding>,
        IComparable<RowColVisibilityBinding>
    {
        public MatrixAxis Axis { get; private set; }

        public int Index { get; private set; }

        public IUniformId BindingPath { get; private set; }

        #region Constructor

        public RowColVisibilityBinding(MatrixAxis axis, int index, IUniformId bindingPath)
        {
            Axis = axis;
            Index = index;
            BindingPath = bindingPath;
        }

        #endregion

        #region IEquatable<RowColVisibilityBinding> Members

        public bool Equals(RowColVisibilityBinding other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Axis and BindingPath go through the static object.Equals, which tolerates null on
            // either side, while Index is compared directly as an int.
            return Equals(other.Axis, Axis) && other.Index == Index && Equals(other.BindingPath, BindingPath);
        }

        #endregion

        #region IComparable<RowColVisibilityBinding> Members

        /// <summary>
        /// Order is lexicographic, and a later key is used only when every earlier key ties. For
        /// example, two bindings on the same axis with indexes 2 and 5 are ordered by index alone,
        /// and BindingPath is never consulted.
        /// </summary>
        public int CompareTo(RowColVisibilityBinding other)
        {
            var cmd = Axis.CompareTo(other.Axis);
            if (cmd != 0)
                return cmd;

            cmd = Index.CompareTo(other.Index);
            if (cmd != 0)
                return cmd;

            return BindingPath.CompareTo(other.BindingPath);
        }

        #endregion

        #region object overrides

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // This requires an exact type match rather than an is test, so an instance of a
            // derived type never equals a base instance, and Equals stays symmetric.
            if (obj.GetType() != typeof(RowColVisibilityBinding))
                return false;

            return Equals((RowColVisibilityBinding)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap instead of throwing under a checked build.
            // The odd multiplier 397 spreads the bits of each part before the next XOR.
            unchecked
            {
                int result = Axis.GetHashCode();
                result = (result * 397) ^ Index;
                result = (result * 397) ^ BindingPath.GetHashCode();
                return result;
            }
        }

        #endregion
    }
}
