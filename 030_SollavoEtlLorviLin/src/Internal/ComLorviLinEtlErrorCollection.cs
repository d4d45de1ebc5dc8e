using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
    /// <summary>
    /// Represents a collection of <see cref="ILorviLinEtlError"/> objects.
    /// </summary>
    public class ComLorviLinEtlErrorCollection : ILorviLinEtlErrorCollection
    {
        private readonly IList<ILorviLinEtlError> _list;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComLorviLinEtlErrorCollection"/> class with
        /// the specified list of <see cref="ILorviLinEtlError"/> objects.
        /// </summary>
        /// <param name="list">The list of <see cref="ILorviLinEtlError"/> objects.</param>
        public ComLorviLinEtlErrorCollection(IEnumerable<ILorviLinEtlError> list)
        {
            // The input is copied to a list so later changes to the source do not alter this
            // collection.
            _list = list.ToList();
        }

        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Gets the item at the specified index.
        /// </summary>
        /// <param name="index">The 1-based index of the item to retrieve.</param>
        /// <returns>The item.</returns>
        public ILorviLinEtlError this[int index]
        {
            get
            {
                // Valid indexes run from 1 to Count; zero, negatives and values above Count throw,
                // and an empty collection rejects every index.
                if (index <= 0 || index > _list.Count) throw new IndexOutOfRangeException();
                // Converts the 1-based index to the list's 0-based position, e.g. index 1 returns
                // the first error.
                return _list[index - 1];
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> object that iterates through the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumeration runs in list order, independent of the 1-based indexer.
            return _list.GetEnumerator();
        }
    }
}
