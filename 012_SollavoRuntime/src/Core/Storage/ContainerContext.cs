using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// The context of a tree kept in files: folders and zip archives hold no index to query, so
    /// queries run in memory.
    /// </summary>
    public class ContainerContext : IContainerContext
    {
        public ContainerContext(Variant configuration, bool isReadOnly)
        {
            Configuration = configuration;
            IsReadOnly = isReadOnly;
        }

        public Variant Configuration { get; private set; }

        public bool IsReadOnly { get; private set; }

        public IQueryProvider GetQueryProvider<TKey, TItem>(IItemProvider<TKey, TItem> items)
        {
            return null;
        }
    }
}
