/*
 * Builds FormsetData objects. The one-argument Create supplies in-memory attachments: a dictionary
 * that wraps each new attachment in MemoryAttachmentDecorator, itself wrapped in
 * MemoryAttachmentProviderDecorator. The two-argument Create uses the provider it is given.
 */
using Sollavo.Core.Collections;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;


namespace Sollavo.Runtime.Structure.Forms.Data.Standard
{
    public class FormsetDataFactory : IFormsetDataFactory
    {
        public IFormsetData Create(string name)
        {
            var store = new DictionaryItemProvider<Variant, IAttachment>(v => new MemoryAttachmentDecorator(v));
            return Create(name, new MemoryAttachmentProviderDecorator(store));
        }
        public IFormsetData Create(string name, IItemProvider<Variant, IAttachment> attachments)
        {
            return new FormsetData(name, attachments);
        }
    }
}
