/*
 * Marks an object whose variant-keyed attachment collection can be read and replaced.
 */
namespace Sollavo.Runtime.Structure.Generic.StoredItem
{
    using Sollavo.Core.Collections;
    using Sollavo.Core.Values;

    using Forms.StoredFormset;

    public interface IHasAttachments
    {
        IItemProvider<Variant, IAttachment> Attachments { get; set; }
    }
}
