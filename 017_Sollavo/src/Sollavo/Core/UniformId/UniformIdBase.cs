/*
 * Base for single-level ids that act as their own segment: Parent is always null and Segment
 * returns the object itself, so the typed id and axis given to the constructor make up the whole
 * id. Equality goes through the shared IsEqualTo, while each subclass decides how its children are
 * created.
 */
using System;

namespace Sollavo.Core.UniformId
{
    public abstract class UniformIdBase<TId> : IUniformId, IUniformIdSegment
    {
        private readonly UniformIdAxis _axis;
        private readonly TId _id;

        public abstract IUniformId CreateChildId(IUniformIdSegment segment);

        protected UniformIdBase(TId id, UniformIdAxis axis)
        {
            _id = id;
            _axis = axis;
        }

        #region IUniformId Members

        public IUniformId Parent
        {
            get { return null; }
        }

        public IUniformIdSegment Segment
        {
            get { return this; }
        }

        #endregion

        #region IUniformIdSegment Members

        public UniformIdAxis Axis
        {
            get { return _axis; }
        }

        public object Value
        {
            get { return _id; }
        }

        /// <summary>
        /// Unboxes the stored id; throws InvalidCastException when T does not fit the stored
        /// value's type.
        /// </summary>
        public T GetValue<T>()
        {
            return (T)Value;
        }

        #endregion

        public override bool Equals(object obj)
        {
            IUniformId other = obj as IUniformId;
            if (other == null)
            {
                return false;
            }
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Mixes only the id and the axis, since this kind of id never has a parent.
            return _id.GetHashCode()*397 ^ _axis.GetHashCode();
        }

        public bool Equals(IUniformId other)
        {
            return this.IsEqualTo(other);
        }

        public int CompareTo(IUniformId other)
        {
            return UniformIdExtensions.CompareTo(this, other);
        }
    }
}
