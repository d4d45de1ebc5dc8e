namespace Sollavo.Runtime.Presentation.Records
{
    /// <summary>
    /// Resolves a key held in a record (an index into one of the form record's tables, or a name)
    /// into the item it stands for.
    /// </summary>
    public interface IRecordItemCache<TKey, TValue>
    {
        TValue GetItem(TKey key);
    }
}
