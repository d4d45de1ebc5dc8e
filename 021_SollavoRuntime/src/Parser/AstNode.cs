/*
 * Common base for AST nodes: each node has a mutable child list, and the three value accessors
 * throw InvalidOperationException unless a subclass overrides the one that matches its NodeType.
 * Callers such as the parser therefore switch on NodeType before reading a value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sollavo.Runtime.Parser {
	public abstract class AstNode : IAstNode {
		private readonly List<IAstNode> _children = new List<IAstNode>();


		protected AstNode() {
		}

		public IList<IAstNode> Children {
			get {
				return _children;
			}
		}

		public abstract AstNodeType NodeType { get; }

		public virtual AstReference ReferenceValue {
			get {
				throw new InvalidOperationException("ReferenceValue not supported for this node type");
			}
		}
		public virtual AstValue ConstantValue {
			get {
				throw new InvalidOperationException("ConstantValue not supported for this node type");
			}
		}
		public virtual string FunctionName {
			get {
				throw new InvalidOperationException("FunctionName not supported for this node type");
			}
		}
		
		public abstract XElement ToXml();
		
	}
}
