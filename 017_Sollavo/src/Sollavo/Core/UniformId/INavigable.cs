using System;

namespace Sollavo.Core.UniformId
{
    /// <summary>
    /// An element that can be navigated by uniform id and is identified among its siblings by TKey.
    /// </summary>
    public interface INavigable<out TKey> : INavigableByUniformId, IIdentifiable<TKey>
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
    }
}
