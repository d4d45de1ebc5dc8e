/*
 * AST node that gathers other nodes into one flat sequence of children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Sollavo.Runtime.Parser {
	public class AstNodeList : AstNode {

		public AstNodeList() {
		}

		public AstNodeList(IAstNode node) {
			Add(node);
		}

		public AstNodeList(IAstNode node1, IAstNode node2) {
			Add(node1);
			Add(node2);
		}

		public void Add(IAstNode node) {
			// Lists are flattened when added: adding a list with children a and b to a list
			// holding c gives c, a, b rather than a nested list.
			if (node.NodeType == AstNodeType.List) {
				Children.AddRange(node.Children);
			} else {
				Children.Add(node);
			}
		}
		public override AstNodeType NodeType {
			get {
				return AstNodeType.List;
			}
		}

		public override XElement ToXml() {
			var e = new XElement("List");
			e.Add(Children.Select(c => c.ToXml()));
			return e;
		}

		public override string ToString() {
			return Children.Select(c => c.ToString()).JoinWithDelimiter("[", ",", "]");
		}
	}
}
