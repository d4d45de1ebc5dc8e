/*
 * Internal string constants for the XML namespaces, namespace prefixes and attribute names used in
 * the MeF schema, with each prefix kept beside its namespace.
 */
namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    internal static class XmlConst
    {
        public const string IrsAuthoritySection = "irs";
        public const string IrsEfileNamespacePrefix = "efile";
        public const string IrsEfileNamespace = "http://www.irs.gov/efile";
        public const string SollavoMefNamespacePrefix = "sfsmef";
        public const string SollavoMefNamespace = "http://www.vendor.example/efile/mef";
        public const string ValueIdAttributeName = "vid";
        public const string LorviLinLocationAttributeName = "twl";
        /// <summary>
        /// xmlns is the prefix reserved in XML for namespace declarations.
        /// </summary>
        public const string XmlNamespacePrefix = "xmlns";
    }
}
