using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// What a whole container tree shares: where it is kept, and whether it may be written.
    /// </summary>
    public interface IContainerContext
    {
        /// <summary>
        /// Where the root is kept (for the folder and zip builders, a path).
        /// </summary>
        Variant Configuration { get; }

        bool IsReadOnly { get; }

        /// <summary>
        /// A provider that runs queries over the items in the store itself, or null when the store
        /// cannot, and queries run in memory.
        /// </summary>
        IQueryProvider GetQueryProvider<TKey, TItem>(IItemProvider<TKey, TItem> items);
    }
}
