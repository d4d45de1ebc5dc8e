/*
 * Leaf AST node holding a literal AstValue; of the three value accessors, ConstantValue is the
 * only one it overrides.
 */
using System.Xml.Linq;

namespace Sollavo.Runtime.Parser {
	public class AstConstantNode : AstNode {
		private AstValue _constantValue;

		public AstConstantNode(AstValue value) {
			_constantValue = value;
		}

		public override AstNodeType NodeType {
			get {
				return AstNodeType.Constant;
			}
		}

		public override AstValue ConstantValue {
			get {
				return _constantValue;
			}
		}

		public override XElement ToXml() {
			// A null value passed to the constructor makes this and ToString throw
			// NullReferenceException.
			return new XElement("Constant", new XAttribute("Type", _constantValue.GetType().ToString()), new XAttribute("Value", _constantValue.ToString()));
		}

		public override string ToString() {
			return _constantValue.ToString();
		}

	}
}
