using System.Collections.Generic;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A list of items kept in key order that is regenerated in place: each key asked for in an
    /// update gives its existing item, or a new one.
    /// </summary>
    public interface IWrinkle<TItem, TKey> : IEnumerable<TItem>
    {
        TItem GetOrCreateItem(TKey key);
    }
}
