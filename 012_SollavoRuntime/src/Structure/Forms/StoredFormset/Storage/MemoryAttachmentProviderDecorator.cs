using System.Collections.Generic;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    /// <summary>
    /// The attachments of a formset held in memory, over the provider they come from.
    /// </summary>
    public class MemoryAttachmentProviderDecorator : IItemProvider<Variant, IAttachment>
    {
        public MemoryAttachmentProviderDecorator(IItemProvider<Variant, IAttachment> inner)
        {
            Inner = inner;
        }

        public IItemProvider<Variant, IAttachment> Inner { get; private set; }

        /// <summary>
        /// Changes go straight through to the inner provider, so none wait here to be committed.
        /// </summary>
        public void CommitToInnerProvider() { }

        /// <summary>
        /// Works on another provider from now on (the store the attachments were copied into).
        /// </summary>
        public void Reset(IItemProvider<Variant, IAttachment> inner) { Inner = inner; }

        public int Count { get { return Inner.Count; } }

        public IEnumerable<IAttachment> Items { get { return Inner.Items; } }

        public IEnumerable<IAttachment> SortedItems { get { return Inner.SortedItems; } }

        public IEnumerable<KeyValuePair<Variant, IAttachment>> SortedItemsWithKey { get { return Inner.SortedItemsWithKey; } }

        public void Clear() { Inner.Clear(); }

        public IAttachment GetItem(Variant key) { return Inner.GetItem(key); }

        public IAttachment GetOrCreateItem(Variant key, out bool created) { return Inner.GetOrCreateItem(key, out created); }

        public bool ChangeKey(Variant oldKey, Variant newKey) { return Inner.ChangeKey(oldKey, newKey); }

        public bool Delete(Variant key) { return Inner.Delete(key); }
    }

    /// <summary>
    /// An attachment whose data and metadata are held in memory.
    /// </summary>
    public class MemoryAttachmentDecorator : IAttachment
    {
        private byte[] _data = new byte[0];

        public MemoryAttachmentDecorator(Variant id)
        {
            Id = id;
        }

        public Variant Id { get; }

        public IMetadata Metadata { get; } = new DictionaryMetadata();

        public byte[] ReadData() { return _data; }

        public void WriteData(byte[] data) { _data = data; }

        public void SaveMetadata() { }
    }
}
