/*
 * Change set for a form's data, identified by form key, holding an optional master id and keyed
 * changes to metadata, sheets and cells; its key setter is hidden from editor browsing.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    using System.ComponentModel;

    using Core;
    using Core.Metadata;
    using Core.Collections;

    using Masters;
    using Common;

    public interface IFormDataDelta : IIdentifiable<FormKey>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        void SetFormKey(FormKey key);

        IOptional<FormMasterId> FormMasterId { get; set; }

        IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Core.Values.Variant>> MetadataChanges { get; }

        IItemProviderDelta<string, ISheetDataDelta> SheetChanges { get; }

        IItemProviderDelta<string, INamedCellDataDelta> CellDataChanges { get; }
    }
}
