/*
 * Records pending changes to one sheet: its name, a keyed collection of metadata value deltas, and
 * a string-keyed collection of named cell deltas. Both collections take a create callback and a
 * rename callback. New keys produce fresh delta records, and re-keying calls the record's own
 * rename method. The name can be changed through either the Id setter or SetSheetName.
 */
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    internal class SheetDataDelta<TValue> : ISheetDataDelta
    {
        private readonly ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValueChanges =
            new ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>>(CreateNamedValueDelta, ChangeNamedValueDeltaKey);

        /// <summary>
        /// New cell keys produce CellDataDelta records; renames go through SetName so the cell
        /// record's Id tracks its key in this collection.
        /// </summary>
        private readonly ItemProviderDelta<string, INamedCellDataDelta> _cellDataChanges =
            new ItemProviderDelta<string, INamedCellDataDelta>(CreateCellDataDelta, ChangeCellDataDeltaKey);

        public SheetDataDelta(string key)
        {
            // Only the name is set here; both change collections start from their field
            // initializers.
            Id = key;
        }

        public void SetSheetName(string name)
        {
            Id = name;
        }

        private static void ChangeCellDataDeltaKey(INamedCellDataDelta delta, string newKey)
        {
            delta.SetName(newKey);
        }

        private static INamedCellDataDelta CreateCellDataDelta(string key)
        {
            return new CellDataDelta<TValue>(key);
        }

        private static IIdentifiableValueDelta<MetadataKey, Variant> CreateNamedValueDelta(MetadataKey key)
        {
            return new IdentifiableValueDelta<MetadataKey, Variant>(key);
        }

        private static void ChangeNamedValueDeltaKey(IIdentifiableValueDelta<MetadataKey, Variant> delta, MetadataKey newKey)
        {
            delta.ChangeKey(newKey);
        }

        public IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> MetadataChanges
        {
            get { return _dataValueChanges; }
        }

        public IItemProviderDelta<string, INamedCellDataDelta> CellDataChanges
        {
            get { return _cellDataChanges; }
        }

        public string Id { get; set; }
    }
}
