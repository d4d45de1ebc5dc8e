/*
 * Change set for one sheet, identified by name, holding metadata value deltas and named cell
 * deltas keyed by string; the sheet-renaming setter is hidden from editor browsing.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    using System.ComponentModel;

    using Core.Collections;
    using Core.Metadata;
    using Core;

    public interface ISheetDataDelta : IIdentifiable<string> 
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        void SetSheetName(string name);
        
        IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Core.Values.Variant>> MetadataChanges { get; }

        IItemProviderDelta<string, INamedCellDataDelta> CellDataChanges { get; }
    }
}
