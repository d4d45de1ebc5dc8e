/*
 * Serialises a built model to XML by sending an XmlWriterVisitor over the tree, either into a
 * returned string or into a given stream.
 */
using System.IO;
using System.Text;
using System.Xml;
using Sollavo.Etl.Model.Visitors;

namespace Sollavo.Etl.Model
{
	public static class ModelBuilderExtensions
	{
		public static string ToXml(this ModelBuilder builder, XmlWriterSettings settings = null)
		{
			var sb = new StringBuilder();
			XmlWriter writer = settings != null ? XmlWriter.Create(sb, settings) : XmlWriter.Create(sb);
			// Only the string overload wraps the writer in a CompositeVisitor, so only it logs the
			// time spent writing.
			builder.Visit(new CompositeVisitor<ValueNode>(new XmlWriterVisitor<ValueNode>(writer)));
			writer.Flush();
			return sb.ToString();
		}

		public static Stream ToXml(this ModelBuilder builder, Stream stream)
		{
			var writer = XmlWriter.Create(stream);
			builder.Visit(new XmlWriterVisitor<ValueNode>(writer));
			writer.Flush();
			// Returns the same stream it was given after flushing.
			return stream;
		}
	}
}
