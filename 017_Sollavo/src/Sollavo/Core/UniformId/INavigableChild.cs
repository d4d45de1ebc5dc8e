using System;

namespace Sollavo.Core.UniformId
{
    /// <summary>
    /// Represents a child object that can be navigated. It has a reference to its parent that can be navigated as well (as an <see cref="INavigable<TKey>{TKey}"/>).
    /// See <seealso cref="INavigableService"/> for more details on navigation.
    /// </summary>
    /// <typeparam name="TKey">
    /// An argument used to choose a navigable object.
    /// </typeparam>
    /// <typeparam name="TParentNavigable">
    /// The type of the parent object.
    /// </typeparam>
    public interface INavigableChild<out TParentNavigable, TParentKey, out TKey> : INavigable<TKey>, INavigableByUniformId, IHasUniformId
        where TParentNavigable : INavigable<TParentKey>
        where TParentKey : IComparable<TParentKey>, IEquatable<TParentKey>
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        /// <summary>
        /// Parent keyed by TParentKey, which may differ from this element's own TKey.
        /// </summary>
        TParentNavigable Parent { get; }
    }
}
