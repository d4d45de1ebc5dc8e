/*
 * Reads schema facts for the node a validating XmlReader stands on, using the reader's SchemaInfo.
 * GetPattern finds the node's simple type through GetSimpleType and collects the pattern facets of
 * that type and of each simple type it derives from. GetDocumentation gathers the trimmed,
 * non-empty documentation text of the element, attribute and type. Both give an empty result when
 * the reader or its SchemaInfo is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace Sollavo.Etl.Xml.Oop
{
    /// <summary>
    /// Reads from the schema what a validating reader's current node must fit: the patterns of its
    /// simple type (and the types it derives from) and the documentation of the element and type.
    /// </summary>
    public static class SchemaDescriptorHelper
    {
        public static IEnumerable<string> GetPattern(XmlReader reader)
        {
            var type = GetSimpleType(reader);
            var patterns = new List<string>();
            // The derived type's patterns come first, then its bases' patterns; the walk stops at
            // the first base that is not a simple type.
            for (; type != null; type = type.BaseXmlSchemaType as XmlSchemaSimpleType)
            {
                // List and union content carries no facets, so such a type adds nothing and the
                // walk goes on to its base.
                var restriction = type.Content as XmlSchemaSimpleTypeRestriction;
                if (restriction != null)
                    patterns.AddRange(restriction.Facets.OfType<XmlSchemaPatternFacet>().Select(f => f.Value));
            }
            return patterns;
        }

        public static IEnumerable<string> GetDocumentation(XmlReader reader)
        {
            var info = reader?.SchemaInfo;
            if (info == null) return Enumerable.Empty<string>();
            // The documentation of the element comes first, then the attribute's, then the type's;
            // a null entry or one without an annotation is skipped.
            var annotated = new XmlSchemaAnnotated[] { info.SchemaElement, info.SchemaAttribute, info.SchemaType };
            return annotated.Where(a => a != null && a.Annotation != null)
                .SelectMany(a => a.Annotation.Items.OfType<XmlSchemaDocumentation>())
                .SelectMany(d => d.Markup ?? new XmlNode[0])
                .Select(n => n.InnerText.Trim())
                .Where(t => t.Length > 0)
                .ToList();
        }

        private static XmlSchemaSimpleType GetSimpleType(XmlReader reader)
        {
            var info = reader?.SchemaInfo;
            if (info == null) return null;
            // MemberType, which is set when a union was validated, comes before the declared type.
            // For a complex type with simple content, its base type is used, but only when that
            // immediate base is simple.
            return info.MemberType ?? info.SchemaType as XmlSchemaSimpleType
                   ?? (info.SchemaType as XmlSchemaComplexType)?.BaseXmlSchemaType as XmlSchemaSimpleType;
        }
    }
}
