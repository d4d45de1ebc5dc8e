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
        public abstract IHasUniformId GetChild(IUniformIdSegment segment);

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
