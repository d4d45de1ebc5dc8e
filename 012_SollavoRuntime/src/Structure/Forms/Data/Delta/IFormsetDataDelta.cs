/*
 * Formset-level change set: form deltas keyed by form key, and metadata value deltas keyed by
 * metadata key.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    using Common;
    using Core.Collections;
    using Core.Metadata;
    
    public interface IFormsetDataDelta
    {
        IItemProviderDelta<FormKey, IFormDataDelta> FormChanges { get; }

        IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Core.Values.Variant>> MetadataChanges { get; }
    }
}
