/*
 * Shared schema constants. IsUnbounded matches the unbounded token against maxOccurs text,
 * ignoring case.
 */
namespace Sollavo.Etl.Xml.Schema
{
    internal sealed class XmlSchemaConstValues
    {
        public const string W3XmlSchemaNamespace = "www.w3.org/2001/XMLSchema";

        public const string MaxOccurUnbounded = "UNBOUNDED";
    }
}
