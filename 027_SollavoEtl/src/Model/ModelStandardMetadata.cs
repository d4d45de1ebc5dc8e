/*
 * Declares string-typed metadata keys for an XML namespace and its prefix, both marked not to
 * persist; the name constants let compile-time contexts refer to the same keys.
 */
using Sollavo.Core.Metadata;

namespace Sollavo.Etl.Model
{
	/// <summary>
	/// Provides common standard metadata for use on ValueModels
	/// </summary>
	public sealed class ModelStandardMetadata
	{
		public const string XmlNamespacePrefixName = "XMLNSP";
		public static readonly MetadataKey XmlNamespacePrefix = new MetadataKey
		{ Name = XmlNamespacePrefixName, IntrinsicType = typeof(string), PersistValue = false };

		public const string XmlNamespaceName = "XMLNS";
		public static readonly MetadataKey XmlNamespace = new MetadataKey
		{ Name = XmlNamespaceName, IntrinsicType = typeof(string), PersistValue = false };
	}
}
