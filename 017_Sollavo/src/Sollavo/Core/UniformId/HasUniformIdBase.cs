/*
 * Lets an object serve as its own identifier and as that identifier's last segment, since
 * UniformId and Segment both return this. Each interface member is implemented explicitly and
 * routed to one of three abstract hooks (parent, axis, value), so subclasses supply only those
 * hooks plus CreateChildId. Equality goes through the shared IsEqualTo extension and ordering
 * through UniformIdExtensions.CompareTo, the same paths the other identifier types use.
 */
using System;
namespace Sollavo.Core.UniformId {
    /// <summary>
    /// Implement IHasUniformId with a concrete base class
    /// </summary>
    public abstract class HasUniformIdBase : IHasUniformId, IUniformId, IUniformIdSegment {
        protected abstract IUniformId GetUniformIdParent();
        protected abstract UniformIdAxis GetUniformIdAxis();
        protected abstract Object GetUniformIdValue();
        public abstract IUniformId CreateChildId(IUniformIdSegment segment);

        #region Explicit IUniformIdSegment

        bool IEquatable<IUniformId>.Equals(IUniformId other) {
            return this.IsEqualTo(other);
        }

        int IComparable<IUniformId>.CompareTo(IUniformId other) {
            return UniformIdExtensions.CompareTo(this, other);
        }

        IUniformId IUniformId.Parent {
            get { return GetUniformIdParent(); }
        }

        IUniformIdSegment IUniformId.Segment {
            get { return this; }
        }

        UniformIdAxis IUniformIdSegment.Axis {
            get { return GetUniformIdAxis(); }
        }

        Object IUniformIdSegment.Value {
            get { return GetUniformIdValue(); }
        }

        /// <summary>
        /// This is a plain cast of the hook's value, so it throws InvalidCastException when that
        /// value is not a T.
        /// </summary>
        T IUniformIdSegment.GetValue<T>() {
            return (T)GetUniformIdValue();
        }

        #endregion

        #region Implementation of IHasUniformId

        public IUniformId UniformId {
            get { return this; }
        }

        #endregion
    }

}
