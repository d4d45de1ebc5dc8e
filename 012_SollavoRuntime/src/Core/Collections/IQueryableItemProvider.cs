using System.Linq;

namespace Sollavo.Core.Collections
{
    /// <summary>
    /// An item provider whose items can also be queried with LINQ.
    /// </summary>
    public interface IQueryableItemProvider<TKey, TItem> : IItemProvider<TKey, TItem>
    {
        IQueryable<TItem> QueryableItems { get; }
    }
}
