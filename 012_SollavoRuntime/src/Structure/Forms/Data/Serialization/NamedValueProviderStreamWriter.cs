/*
 * Writes a named value as its string key followed by the raw value itself, with nothing else per
 * item.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Serialization {
	using Calculation.Values;
	using Core.Collections.Serialization;
	using Core.IO;
	using Core.Values;

	public class NamedValueProviderStreamWriter : ItemProviderStreamWriterBase<RawValue, string, INamedValue<RawValue>> {
		public NamedValueProviderStreamWriter(FormsetDataStreamWriter owner) : base(owner.Writer) {}

		public override void WriteKey(string key) {
			Writer.Write(key);
		}

        public override void WriteItem(INamedValue<RawValue> item) {
            Writer.Write(item.Value);
        }
	}
}
