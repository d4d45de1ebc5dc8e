/*
 * AST node wrapping one AstReference; ReferenceValue is the only value accessor it overrides, and
 * its XML and text forms delegate to that reference.
 */
using System.Xml.Linq;

namespace Sollavo.Runtime.Parser {
	public class AstReferenceNode : AstNode {
		private readonly AstReference _referenceValue;

		public AstReferenceNode(AstReference value) {
			_referenceValue = value;
		}

		public override AstNodeType NodeType {
			get {
				return AstNodeType.Reference;
			}
		}

		public override AstReference ReferenceValue {
			get {
				return _referenceValue;
			}
		}

		public override XElement ToXml() {
			return new XElement("Reference", _referenceValue.ToXml());
		}

		public override string ToString() {
			return _referenceValue.ToString();
		}
	}
}
