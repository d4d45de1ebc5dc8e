using System;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;

namespace Sollavo.Core.Metadata
{
    public static class MetadataItemProviderExtensions
    {
        /// <summary>
        /// The item's metadata values as metadata; writes go to the item.
        /// </summary>
        public static IMetadata AsMetadata(this IMetadataItemProvider item)
        {
            return new ItemProviderMetadata(item.MetadataValues);
        }

        /// <summary>
        /// Stamps the item's metadata as saved now.
        /// </summary>
        public static void PrepareForSave(this IMetadataItemProvider item)
        {
            item.AsMetadata().PrepareForSave();
        }

        /// <summary>
        /// Stamps metadata as saved now: SavedLast is the time, SavedCount counts the saves.
        /// </summary>
        public static void PrepareForSave(this IMetadata metadata)
        {
            int count = metadata.HasValue(StorageMetadata.SavedCount) ? metadata.GetValue(StorageMetadata.SavedCount).AsInt32 : 0;
            metadata.SetValue(StorageMetadata.SavedLast, (Variant)DateTime.Now);
            metadata.SetValue(StorageMetadata.SavedCount, (Variant)(count + 1));
        }
    }
}
