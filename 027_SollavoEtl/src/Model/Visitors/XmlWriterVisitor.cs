/*
 * Writes a node tree as nested XML elements named by segment ids, putting attribute children into
 * the start tag.
 */
using System.Linq;
using System.Xml;

namespace Sollavo.Etl.Model.Visitors
{
	public class XmlWriterVisitor<TNode> : IValueNodeVisitor<TNode> where TNode : ValueNode
	{
		private readonly XmlWriter _writer;

		public XmlWriterVisitor(XmlWriter writer)
		{
			_writer = writer;
		}

		public string Name { get { return "XmlWriting"; } }

		public void Visit(TNode node)
		{
			_writer.WriteStartElement(node.Segment.Id);
			// Attribute children with a null or empty string value are left out, and an attribute
			// node's own children are never written.
			var attrs = node.Children.Where(c => c.IsAttribute)
			.Select(attrNode => new
				{
					attrNode,
					nodeValue = attrNode.Value != null ? attrNode.Value.ToString() : null
				})
			.Where(a => !string.IsNullOrEmpty(a.nodeValue))
			.Select(a => new {Name = a.attrNode.Segment.Id, Value = a.nodeValue});

			foreach (var a in attrs)
			{
				_writer.WriteStartAttribute(a.Name);
				_writer.WriteValue(a.Value);
				_writer.WriteEndAttribute();
			}

			// Only non-attribute children become nested elements.
			var children = node.Children.Where(c => !c.IsAttribute);
			//enumerate first to ensure the attributes are completed before writing any child values

			foreach (var child in children)
				child.Visit(this);

			// The node's own value follows its child elements inside the same element, so a node
			// with both gives mixed content.
			var value = node.Value;
			if (value != null)
				_writer.WriteValue(value);
			_writer.WriteEndElement();
		}
	}
}
