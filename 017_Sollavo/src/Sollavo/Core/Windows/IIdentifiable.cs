using System;

namespace Sollavo.Core.Windows
{
    // Unique identifier types used as keys in associative containers.
    public interface IIdentifiable<out T> where T : IComparable<T>, IEquatable<T>
    {
        /// <summary>
        /// The key type must support both ordering and equality, so it can serve sorted and hashed
        /// containers.
        /// </summary>
        T Id { get; }
    }
}
