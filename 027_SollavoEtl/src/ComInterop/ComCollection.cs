/*
 * Copies a sequence into a read-only collection for COM callers, whose indexer counts from 1; the
 * derived class fixes the item type to ETL errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.ComInterop
{
    /// <summary>
    /// A read-only list handed to COM clients, indexed from 1 as they expect.
    /// </summary>
    public class ComCollection<T> : IReadOnlyComCollection<T>
    {
        private readonly IList<T> _list;

        public ComCollection(IEnumerable<T> items)
        {
            // ToList takes a snapshot, so later changes to the source sequence are not seen.
            _list = items.ToList();
        }

        public int Count => _list.Count;

        public T this[int index]
        {
            get
            {
                // Valid indexes run from 1 to Count: index 1 gives the first item, while 0 or
                // Count + 1 throws.
                if (index <= 0 || index > _list.Count) throw new IndexOutOfRangeException();
                return _list[index - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }

    public class ComEtlErrorCollection : ComCollection<IEtlError>, IEtlErrorCollection
    {
        public ComEtlErrorCollection(IEnumerable<IEtlError> errors) : base(errors)
        {
        }
    }
}
