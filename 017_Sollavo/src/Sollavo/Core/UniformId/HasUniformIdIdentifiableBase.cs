using System;

namespace Sollavo.Core.UniformId {
    /// <summary>
    /// Abstract implementation which implements IIdentifiable[TId] with a single extra param - the type of the single key value
    /// which is used as part of the identifying characteristics of this object.
    /// This is the simplest possible element of the UniformId schema.
    /// Subclasses of this providing simple identifiers simply need provide overrides for GetUniformIdAxis() and Id.
    /// </summary>
    public abstract class HasUniformIdIdentifiableBase<TId> : HasUniformIdBase, IIdentifiable<TId> where TId : IComparable<TId>, IEquatable<TId> {
        #region Implementation of IIdentifiable<out TId>

        public abstract TId Id {
            get;
        }

        #endregion

        /// <summary>
        /// The segment value is the boxed Id, so GetValue needs TId exactly.
        /// </summary>
        protected override Object GetUniformIdValue() {
            return Id;
        }
    }

}
