/*
 * Change set for a named cell, identified by name, with metadata value deltas and a value slot
 * delta; its renaming setter is hidden from editors.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    using System.ComponentModel;
    using Core.Metadata;
    using Core.Collections;
    using Core;

    public interface INamedCellDataDelta : IIdentifiable<string>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        void SetName(string newKey);
        
        IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Core.Values.Variant>> MetadataChanges { get; }

        IValueSlotDelta ValueSlot { get; }
    }
}
