/*
 * Reads formset-level named values: each key is a string, and each item's Value is replaced by the
 * next value from the owner's stream reader.
 */
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Values;
using Sollavo.Core.IO;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class NamedValueProviderStreamReader : ItemProviderStreamReaderBase<RawValue, string, INamedValue<RawValue>>
    {
        public NamedValueProviderStreamReader(FormsetDataStreamReader owner)
            : base(owner.Reader)
        {
        }

        public override string ReadKey()
        {
            return Reader.ReadString();
        }

        public override void ReadItem(INamedValue<RawValue> item)
        {
            // The item keeps its identity; only its value is overwritten.
            item.Value = Reader.ReadValue();
        }
    }
}
