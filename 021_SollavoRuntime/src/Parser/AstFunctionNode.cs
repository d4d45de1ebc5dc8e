/*
 * AST node for a function call: the name is stored here and the arguments are the inherited
 * Children, in call order.
 */
using System.Linq;
using System.Xml.Linq;

namespace Sollavo.Runtime.Parser {
	public class AstFunctionNode : AstNode {
		private readonly string _functionName;

		public AstFunctionNode(string value) {
			_functionName = value;
		}

		public override AstNodeType NodeType {
			get {
				return AstNodeType.Function;
			}
		}

		public override string FunctionName {
			get {
				return _functionName;
			}
		}

		public override XElement ToXml() {
			var e = new XElement("Function", new XAttribute("Name", _functionName));
			// Each child's XML is nested inside the Function element, so the call recurses through
			// the whole subtree.
			e.Add(Children.Select(c => c.ToXml()));
			return e;
		}
		public override string ToString() {
			return Children.Select(c => c.ToString()).JoinWithDelimiter(_functionName + "(", ",", ")");
		}
	}
}
