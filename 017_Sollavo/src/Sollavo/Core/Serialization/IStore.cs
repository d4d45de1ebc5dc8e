/*
 * Describes a store that saves items and loads them back by key.
 */
namespace Sollavo.Core.Serialization
{
    public interface IStore<TItem, in TKey>
    {
        void Save(TItem item);
        TItem Load(TKey key);
    }
}
