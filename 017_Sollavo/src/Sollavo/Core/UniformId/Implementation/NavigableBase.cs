using System;

namespace Sollavo.Core.UniformId.Implementation {
    public abstract class NavigableBase<TKey> : HasUniformIdIdentifiableBase<TKey>, INavigable<TKey> where TKey : IComparable<TKey>, IEquatable<TKey> {
        #region Implementation of INavigable<out TKey>

        public abstract INavigableByUniformId ParentNavigator {
            get;
        }

        #endregion

        #region Implementation of INavigableByUniformId

        /// <summary>
        /// Leaf level Navigables implement logic to get child navigators here
        /// </summary>
        public virtual IHasUniformId GetChild(IUniformIdSegment segment) {
            // A navigable without children (a named cell, a value) finds none.
            return null;
        }

        #endregion

        #region Overrides of HasUniformIdBase
        protected override IUniformId GetUniformIdParent() {
            // With no parent navigator, this id is a root and has no parent.
            return ParentNavigator != null ? ParentNavigator.UniformId : null;
        }

        #endregion

        public override IUniformId CreateChildId(IUniformIdSegment segment) {
            return this.ImplementNaiveGetChildId(segment);
        }
    }
}
