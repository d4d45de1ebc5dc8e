/*
 * Base for a navigable that sits under a typed parent navigable. The constructor stores the
 * parent, which is exposed both as the typed Parent and as ParentNavigator. NavigableBase then
 * takes this object's parent identifier from that parent's UniformId.
 */
using System;

namespace Sollavo.Core.UniformId.Implementation {
    public abstract class NavigableChildBase<TParentNavigable, TParentKey, TKey> : NavigableBase<TKey>, INavigableChild<TParentNavigable, TParentKey, TKey>
        where TParentNavigable : INavigable<TParentKey> where TParentKey : IComparable<TParentKey>, IEquatable<TParentKey> where TKey : IComparable<TKey>, IEquatable<TKey> {
        private readonly TParentNavigable _parent;
        /// <summary>
        /// A null parent is not rejected; NavigableBase then reports no parent identifier.
        /// </summary>
        protected NavigableChildBase(TParentNavigable parent) {
            this._parent = parent;
        }

        #region Implementation of INavigableChild

        public TParentNavigable Parent {
            get { return _parent; }
        }

        #endregion

        #region Overrides of NavigableBase[TKey]
        public override INavigableByUniformId ParentNavigator {
            get { return _parent; }
        }

        #endregion
    }
}
