/*
 * Serves as the base for schema visitors. A walker calls a Start/End pair for each schema
 * construct, and subclasses override only the hooks they need, while the rest do nothing. It holds
 * no state. Its static and protected helpers work out whether an element or attribute is
 * namespace-qualified and convert occurrence bounds to ints, with unbounded mapped to
 * int.MaxValue.
 */
using System;
using System.Xml.Schema;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Etl.Xml.Schema
{
    public class XmlSchemaProcessorBase : IXmlSchemaProcessor
    {
        /// <summary>
        /// The element's own form="qualified" wins. Otherwise elementFormDefault of the nearest
        /// enclosing schema applies. An explicit form="unqualified" makes the element
        /// unqualified.
        /// </summary>
        protected static bool IsElementQualified(XmlSchemaElement element)
        {
            bool isQualified = element.Form == XmlSchemaForm.Qualified;
            var parent = element.Parent;

            // The loop runs only while the form is None and stops at the first XmlSchema ancestor.
            // If no schema ancestor is found, the result stays false. Example: a local element
            // with no form, inside a sequence, a complexType and a schema whose elementFormDefault
            // is qualified, climbs three Parent links and returns true.
            while (!isQualified && element.Form == XmlSchemaForm.None && parent != null)
            {
                var schema = parent as XmlSchema;
                if (schema != null)
                {
                    isQualified = schema.ElementFormDefault == XmlSchemaForm.Qualified;
                    break;
                }

                parent = parent.Parent;
            }
            return isQualified;
        }


        /// <summary>
        /// This follows the same rule as IsElementQualified, but it uses the attribute's own form
        /// and the schema's attributeFormDefault.
        /// </summary>
        protected static bool IsAttributeQualified(XmlSchemaAttribute attribute)
        {
            bool isQualified = attribute.Form == XmlSchemaForm.Qualified;
            var parent = attribute.Parent;

            while (!isQualified && attribute.Form == XmlSchemaForm.None && parent != null)
            {
                var schema = parent as XmlSchema;
                if (schema != null)
                {
                    isQualified = schema.AttributeFormDefault == XmlSchemaForm.Qualified;
                    break;
                }

                parent = parent.Parent;
            }
            return isQualified;
        }


        /// <summary>
        /// This compares the maxOccurs text as written rather than the numeric value. When
        /// maxOccurs is absent, MaxOccursString is null and the result is false, so the default of
        /// one counts as bounded.
        /// </summary>
        protected static bool IsUnbounded(XmlSchemaElement element)
        {
            return String.Equals(element.MaxOccursString, XmlSchemaConstValues.MaxOccurUnbounded, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// This applies the same text test to a choice's maxOccurs.
        /// </summary>
        protected static bool IsUnbounded(XmlSchemaChoice choice)
        {
            return String.Equals(choice.MaxOccursString, XmlSchemaConstValues.MaxOccurUnbounded, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// This applies the same text test to a sequence's maxOccurs.
        /// </summary>
        protected static bool IsUnbounded(XmlSchemaSequence sequence)
        {
            return String.Equals(sequence.MaxOccursString, XmlSchemaConstValues.MaxOccurUnbounded, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// The unbounded check must come first. For unbounded, MaxOccurs holds decimal.MaxValue,
        /// which Convert.ToInt32 rejects with OverflowException. Otherwise maxOccurs="5" gives 5,
        /// and an absent attribute gives the default 1.
        /// </summary>
        protected int GetMaxOccurs(XmlSchemaElement element)
        {
            if (IsUnbounded(element))
                return int.MaxValue;

            return Convert.ToInt32(element.MaxOccurs);
        }


        /// <summary>
        /// This gives 1 when minOccurs is absent and 0 for an optional particle. There is no
        /// unbounded case here.
        /// </summary>
        protected int GetMinOccurs(XmlSchemaElement element)
        {
            return Convert.ToInt32(element.MinOccurs);
        }



        #region Implementation of IXmlSchemaProcessor

        // Nothing is done by default.

        public virtual void StartSchema(XmlSchema node)
        {
        }

        public virtual void EndSchema()
        {
        }

        public virtual void StartElement(XmlSchemaElement node)
        {
        }

        /// <summary>
        /// End hooks receive no node. A subclass that needs data from the node at its end must keep
        /// it from the start, for example on a stack, as the data slot processor does.
        /// </summary>
        public virtual void EndElement()
        {
        }

        public virtual void StartAnnotation(XmlSchemaAnnotation node)
        {
        }

        public virtual void EndAnnotation()
        {
        }

        public virtual void StartDocumentation(XmlSchemaDocumentation node)
        {
        }

        public virtual void EndDocumentation()
        {
        }

        public virtual void StartAttribute(XmlSchemaAttribute node)
        {
        }

        public virtual void EndAttribute()
        {
        }

        public virtual void StartAttributeGroup(XmlSchemaAttributeGroup node)
        {
        }

        public virtual void EndAttributeGroup()
        {
        }

        public virtual void StartComplexType(XmlSchemaComplexType node)
        {
        }

        public virtual void EndComplexType()
        {
        }

        public virtual void StartSimpleType(XmlSchemaSimpleType node)
        {
        }

        public virtual void EndSimpleType()
        {
        }

        public virtual void StartSimpleTypeList(XmlSchemaSimpleTypeList node)
        {
        }

        public virtual void EndSimpleTypeList()
        {
        }

        public virtual void StartSimpleTypeUnion(XmlSchemaSimpleTypeUnion node)
        {
        }

        public virtual void EndSimpleTypeUnion()
        {
        }

        public virtual void StartSimpleTypeRestriction(XmlSchemaSimpleTypeRestriction node)
        {
        }

        public virtual void EndSimpleTypeRestriction()
        {
        }

        public virtual void StartNumericFacet(XmlSchemaNumericFacet node)
        {
        }

        public virtual void EndNumericFacet()
        {
        }

        public virtual void StartLengthFacet(XmlSchemaLengthFacet node)
        {
        }

        public virtual void EndLengthFacet()
        {
        }

        public virtual void StartEnumerationFacet(XmlSchemaEnumerationFacet node)
        {
        }

        public virtual void EndEnumerationFacet()
        {
        }

        public virtual void StartMaxExclusiveFacet(XmlSchemaMaxExclusiveFacet node)
        {
        }

        public virtual void EndMaxExclusiveFacet()
        {
        }

        public virtual void StartMaxInclusiveFacet(XmlSchemaMaxInclusiveFacet node)
        {
        }

        public virtual void EndMaxInclusiveFacet()
        {
        }

        public virtual void StartMinExclusiveFacet(XmlSchemaMinExclusiveFacet node)
        {
        }

        public virtual void EndMinExclusiveFacet()
        {
        }

        public virtual void StartMinInclusiveFacet(XmlSchemaMinInclusiveFacet node)
        {
        }

        public virtual void EndMinInclusiveFacet()
        {
        }

        public virtual void StartPatternFacet(XmlSchemaPatternFacet node)
        {
        }

        public virtual void EndPatternFacet()
        {
        }

        public virtual void StartWhiteSpaceFacet(XmlSchemaWhiteSpaceFacet node)
        {
        }

        public virtual void EndWhiteSpaceFacet()
        {
        }

        public virtual void StartComplexContentRestriction(XmlSchemaComplexContentRestriction node)
        {
        }

        public virtual void EndComplexContentRestriction()
        {
        }

        public virtual void StartSimpleContentRestriction(XmlSchemaSimpleContentRestriction node)
        {
        }

        public virtual void EndSimpleContentRestriction()
        {
        }

        public virtual void StartComplexContentExtension(XmlSchemaComplexContentExtension node)
        {
        }

        public virtual void EndComplexContentExtension()
        {
        }

        public virtual void StartSimpleContentExtension(XmlSchemaSimpleContentExtension node)
        {
        }

        public virtual void EndSimpleContentExtension()
        {
        }

        public virtual void StartAny(XmlSchemaAny node)
        {
        }

        public virtual void EndAny()
        {
        }

        public virtual void StartChoice(XmlSchemaChoice node)
        {
        }

        public virtual void EndChoice()
        {
        }

        /// <summary>
        /// Unlike the other hooks, this pair is not virtual, so a subclass cannot override it. A
        /// method with the same name in a subclass only hides it.
        /// </summary>
        public void StartChoiceOption()
        {
        }

        public void EndChoiceOption()
        {
        }

        public virtual void StartSequence(XmlSchemaSequence node)
        {
        }

        public virtual void EndSequence()
        {
        }

        public virtual void StartAll(XmlSchemaAll node)
        {
        }

        public virtual void EndAll()
        {
        }


        public virtual void StartMinLengthFacet(XmlSchemaMinLengthFacet node)
        {
        }

        public virtual void EndMinLengthFacet()
        {
        }

        public virtual void StartTotalDigitsFacet(XmlSchemaTotalDigitsFacet node)
        {
        }

        public virtual void EndTotalDigitsFacet()
        {
        }

        public virtual void StartMaxLengthFacet(XmlSchemaMaxLengthFacet node)
        {
        }

        public virtual void EndMaxLengthFacet()
        {
        }

        public virtual void StartFractionDigitsFacet(XmlSchemaFractionDigitsFacet node)
        {
        }

        public virtual void EndFractionDigitsFacet()
        {
        }

        /// <summary>
        /// This hook gets a markup name and value as strings rather than a schema object.
        /// </summary>
        public virtual void StartDocumentationMarkup(string name, string value)
        {
        }


        public virtual void EndDocumentationMarkup()
        {
        }


        #endregion
    }
}
