/*
 * Callback contract for walking an XML schema, with a Start and End method for each kind of schema
 * object, such as elements, types, content models, facets and documentation. Each End method
 * carries no argument, so any state an implementation needs when a node closes must be saved in
 * the matching Start, usually on a stack, because the pairs nest.
 */
using System.Xml.Schema;

namespace Sollavo.Etl.Xml.Schema
{
    public interface IXmlSchemaProcessor
    {
        /// <summary>
        /// StartSchema receives the XmlSchema root itself, which makes it the natural place to
        /// reset any state left from an earlier walk.
        /// </summary>
        void StartSchema(XmlSchema node);
        void EndSchema();

        void StartElement(XmlSchemaElement node);
        void EndElement();

        void StartAnnotation(XmlSchemaAnnotation node);
        void EndAnnotation();

        void StartDocumentation(XmlSchemaDocumentation node);
        void EndDocumentation();

        void StartAttribute(XmlSchemaAttribute node);
        void EndAttribute();

        void StartAttributeGroup(XmlSchemaAttributeGroup node);
        void EndAttributeGroup();

        void StartComplexType(XmlSchemaComplexType node);
        void EndComplexType();

        void StartSimpleType(XmlSchemaSimpleType node);
        void EndSimpleType();

        void StartSimpleTypeList(XmlSchemaSimpleTypeList node);
        void EndSimpleTypeList();

        void StartSimpleTypeUnion(XmlSchemaSimpleTypeUnion node);
        void EndSimpleTypeUnion();

        void StartSimpleTypeRestriction(XmlSchemaSimpleTypeRestriction node);
        void EndSimpleTypeRestriction();

        /// <summary>
        /// Each facet type has its own pair, so implementations handle a facet without testing the
        /// runtime type of an XmlSchemaFacet.
        /// </summary>
        void StartEnumerationFacet(XmlSchemaEnumerationFacet node);
        void EndEnumerationFacet();

        void StartNumericFacet(XmlSchemaNumericFacet node);
        void EndNumericFacet();

        void StartLengthFacet(XmlSchemaLengthFacet node);
        void EndLengthFacet();

        void StartMaxExclusiveFacet(XmlSchemaMaxExclusiveFacet node);
        void EndMaxExclusiveFacet();

        void StartMaxInclusiveFacet(XmlSchemaMaxInclusiveFacet node);
        void EndMaxInclusiveFacet();

        void StartMinExclusiveFacet(XmlSchemaMinExclusiveFacet node);
        void EndMinExclusiveFacet();

        void StartMinInclusiveFacet(XmlSchemaMinInclusiveFacet node);
        void EndMinInclusiveFacet();

        void StartPatternFacet(XmlSchemaPatternFacet node);
        void EndPatternFacet();

        void StartWhiteSpaceFacet(XmlSchemaWhiteSpaceFacet node);
        void EndWhiteSpaceFacet();

        void StartComplexContentRestriction(XmlSchemaComplexContentRestriction node);
        void EndComplexContentRestriction();

        void StartSimpleContentRestriction(XmlSchemaSimpleContentRestriction node);
        void EndSimpleContentRestriction();

        void StartComplexContentExtension(XmlSchemaComplexContentExtension node);
        void EndComplexContentExtension();

        void StartSimpleContentExtension(XmlSchemaSimpleContentExtension node);
        void EndSimpleContentExtension();

        void StartAny(XmlSchemaAny node);
        void EndAny();

        void StartChoice(XmlSchemaChoice node);
        void EndChoice();

        /// <summary>
        /// This pair carries no schema object at all, so any context an implementation needs about
        /// the option must come from the enclosing StartChoice.
        /// </summary>
        void StartChoiceOption();
        void EndChoiceOption();

        void StartSequence(XmlSchemaSequence node);
        void EndSequence();

        void StartAll(XmlSchemaAll node);
        void EndAll();

        void StartMinLengthFacet(XmlSchemaMinLengthFacet node);
        void EndMinLengthFacet();

        void StartTotalDigitsFacet(XmlSchemaTotalDigitsFacet node);
        void EndTotalDigitsFacet();

        void StartMaxLengthFacet(XmlSchemaMaxLengthFacet node);
        void EndMaxLengthFacet();

        void StartFractionDigitsFacet(XmlSchemaFractionDigitsFacet node);
        void EndFractionDigitsFacet();

        /// <summary>
        /// Unlike the other node-carrying Start methods, this one receives documentation markup as
        /// a plain name and value rather than as a schema object.
        /// </summary>
        void StartDocumentationMarkup(string name, string value);
        void EndDocumentationMarkup();
    }
}
