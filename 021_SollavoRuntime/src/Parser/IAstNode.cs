using System.Collections.Generic;
using System.Xml.Linq;

namespace Sollavo.Runtime.Parser
{
	public interface IAstNode
	{
		AstNodeType NodeType { get; }
		IList<IAstNode> Children { get; }
		AstReference ReferenceValue { get; }
		AstValue ConstantValue { get; }
		string FunctionName { get; }

		/// <summary>
		/// Serilize the node as xml - which is a convenient interchange format between tools and the
		/// xml unparser.
		/// </summary>
		/// <returns></returns>
		XElement ToXml();
	}
}
