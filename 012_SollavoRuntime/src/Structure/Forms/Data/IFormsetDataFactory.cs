/*
 * Creates named formset data, optionally seeded with an attachment collection keyed by variant.
 */
namespace Sollavo.Runtime.Structure.Forms.Data
{
    using Core.Collections;
    using Core.Values;

    using StoredFormset;

    public interface IFormsetDataFactory
    {
        IFormsetData Create(string name);

        IFormsetData Create(string name, IItemProvider<Variant, IAttachment> attachments);
    }
}
