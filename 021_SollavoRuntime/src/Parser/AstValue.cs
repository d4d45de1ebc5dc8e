/*
 * Wraps a Variant literal for the AST; a null Variant prints as a marker string instead of
 * throwing.
 */
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Parser {
	public class AstValue {
		public Variant Value { get; private set; }

		public AstValue(Variant value) {
			Value = value;
		}

		public override string ToString() {
			return Value == null ? "<<NULL/MISSING>>" : Value.ToString();
		}
	}
}
