/*
 * Named, counted collection with add and remove, where Remove reports whether the item was
 * present.
 */
using System.Collections.Generic;

namespace Sollavo.Etl
{
    public interface IPool<TItem>
    {
        string Name { get; set; }

        int Count { get; }

        IList<TItem> Items { get; }

        void Add(TItem item);

        bool Remove(TItem item);
    }
}
