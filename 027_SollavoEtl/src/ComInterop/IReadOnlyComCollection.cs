using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.ComInterop
{
    /// <summary>
    /// Read-only collection contract with COM dispatch identifiers.
    /// </summary>
    /// <typeparam name="T">The element type of the collection.</typeparam>
    [ComVisible(false)]
    public interface IReadOnlyComCollection<out T>
    {
        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        /// <value>The number of elements in the collection.</value>
        [DispId(1)]
        int Count { get; }

        /// <summary>
        /// Gets the element at a specified index in the read-only list.
        /// </summary>
        /// <value>The element at the specified index.</value>
        [DispId(2)]
        T this[int index] { get; }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        [DispId(-4)]
        IEnumerator GetEnumerator();
    }
}
