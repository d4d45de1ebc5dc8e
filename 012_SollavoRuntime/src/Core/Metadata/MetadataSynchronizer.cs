namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Brings an item's metadata values in line with the metadata stored beside it.
    /// </summary>
    public static class MetadataSynchronizer
    {
        /// <summary>
        /// Copies each value of source that the item lacks or holds differently into the item;
        /// values only the item has stay. Reports whether anything changed.
        /// </summary>
        public static bool Synchronize(IMetadata source, IMetadataItemProvider item)
        {
            bool changed = false;
            foreach (IMetadataValue value in source)
            {
                bool created;
                IMetadataValue target = item.MetadataValues.GetOrCreateItem(value.Id, out created);
                if (created || !Equals(target.Value, value.Value))
                {
                    target.Value = value.Value;
                    changed = true;
                }
            }
            return changed;
        }
    }
}
