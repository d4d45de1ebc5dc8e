/*
 * Walks a compiled XmlSchema depth first and reports what it meets to an IXmlSchemaProcessor as
 * nested Start/End callback pairs. The callbacks cover elements, annotations and their
 * documentation markup, complex and simple types, sequences, choices, wildcards, attributes and
 * facets. Parse checks its arguments and stores the schema, processor and global element table in
 * fields that every other method reads, so Parse must be called before anything else runs. Names
 * given to AddIgnoreElement beforehand make matching elements, with their whole subtree, be
 * skipped. Element references are resolved through the global element table. Unsupported
 * constructs throw XmlSchemaProcessorException, and group references throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace Sollavo.Etl.Xml.Schema
{
    public class XmlSchemaWalker
    {
        /// <summary>
        /// Set only by Parse; until then these are null and the private walk methods would fail.
        /// </summary>
        private XmlSchemaObjectTable _globalElements;
        private IXmlSchemaProcessor _processor;
        private XmlSchema _schema;

        /// <summary>
        /// Entries must be added before Parse to affect a walk. Matching ignores case because both
        /// sides are upper-cased with the current culture.
        /// </summary>
        public void AddIgnoreElement(string elementName)
        {
            // An empty name is rejected with ArgumentNullException just like null.
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentNullException(nameof(elementName));
            }

            var elementKey = elementName.ToUpper(CultureInfo.CurrentCulture);
            // Duplicate names are stored once.
            if (!_ignoreElements.Contains(elementKey))
            {
                _ignoreElements.Add(elementKey);
            }
        }

        /// <summary>
        /// Upper-cased local element names, compared against the ref or declared name in
        /// ParseElement.
        /// </summary>
        private readonly IList<string> _ignoreElements = new List<string>();

        public void Parse(XmlSchema schema, XmlSchemaObjectTable globalElements, IXmlSchemaProcessor processor)
        {
            if (schema == null)
            {
                throw new ArgumentNullException(nameof(schema));
            }
            if (processor == null)
            {
                throw new ArgumentNullException(nameof(processor));
            }
            // The walker reads post-compilation properties such as ElementSchemaType,
            // AttributeUses, BaseXmlSchemaType and ContentTypeParticle, which are populated only
            // after the schema is compiled.
            if (!schema.IsCompiled)
            {
                throw new XmlSchemaProcessorException(
                    "Compiling the schema is required prior to using the XmlSchemaWalker.");
            }

            _schema = schema;
            _processor = processor;
            // Not null-checked; it is read only when an element reference has to be resolved.
            _globalElements = globalElements;

            ParseSchema();
        }

        /// <summary>
        /// A missing entry, or one that is not an element declaration, yields null from the as-cast
        /// and is turned into an XmlSchemaProcessorException naming the reference.
        /// </summary>
        private XmlSchemaElement LookupElement(XmlQualifiedName elementName)
        {
            var element = _globalElements[elementName] as XmlSchemaElement;
            if (element == null)
            {
                throw new XmlSchemaProcessorException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Can't find referenced element {0}",
                        elementName));
            }

            return element;
        }

        /// <summary>
        /// Always throws; callers use it to end the walk on a schema object type they do not
        /// handle.
        /// </summary>
        private static void UnknownType(Type type)
        {
            throw new XmlSchemaProcessorException(
                string.Format(CultureInfo.CurrentCulture, "Unknown type: {0}", type.Name));
        }

        /// <summary>
        /// Only top-level annotations and element declarations start a walk. Named top-level types
        /// are reached only through the elements that use them, and other item kinds are passed
        /// over.
        /// </summary>
        private void ParseSchema()
        {
            foreach (var xmlSchemaObject in _schema.Items)
            {
                var annotation = xmlSchemaObject as XmlSchemaAnnotation;
                if (annotation != null)
                {
                    ParseAnnotation(annotation);
                }
                else
                {
                    var element = xmlSchemaObject as XmlSchemaElement;
                    if (element != null)
                    {
                        ParseElement(element);
                    }
                }
            }
        }

        private void ParseElement(XmlSchemaElement element)
        {
            // For a reference the local part of RefName is checked, otherwise the declared Name;
            // namespaces play no part. An ignore entry FOO therefore matches both a reference to
            // tns:Foo and a local element named foo.
            var elementName = element.RefName.IsEmpty ? element.Name : element.RefName.Name;
            if (elementName != null && _ignoreElements.Contains(elementName.ToUpper(CultureInfo.CurrentCulture)))
            {
                return;
            }

            // The processor receives the element as it appears in the content model, which for a
            // reference is the reference object and not the resolved global declaration.
            _processor.StartElement(element);

            if (!element.RefName.IsEmpty)
            {
                // From here on, the annotation, type and attributes come from the global
                // declaration the reference points to.
                element = LookupElement(element.RefName);
            }

            ParseAnnotation(element.Annotation);
            ParseSchemaType(element.ElementSchemaType);

            // The element's type is walked before its attributes. AttributeUses is the compiled
            // set, which also holds attributes inherited from base types, so attributes added by
            // an extension are reported here.
            var complexType = element.ElementSchemaType as XmlSchemaComplexType;
            if (complexType != null)
            {
                ParseObjectTable(complexType.AttributeUses);
            }

            // Reached only when nothing below threw; there is no finally here, unlike
            // ParseComplexType.
            _processor.EndElement();
        }

        /// <summary>
        /// Complex types are tested first. Anything that is neither complex nor simple, including
        /// null, produces no callbacks.
        /// </summary>
        private void ParseSchemaType(XmlSchemaType type)
        {
            var complexType = type as XmlSchemaComplexType;
            if (complexType != null)
            {
                ParseComplexType(complexType);
                return;
            }

            var simpleType = type as XmlSchemaSimpleType;
            if (simpleType != null)
            {
                ParseSimpleType(simpleType);
            }
        }

        private void ParseAnnotation(XmlSchemaAnnotation annotation)
        {
            // According to the spec, an annotation can only contain documentation and appinfo.
            if (annotation == null)
            {
                return;
            }

            // Appinfo items get no callbacks; only documentation children are reported between
            // these two calls.
            _processor.StartAnnotation(annotation);

            // All we look for is documentation elements.
            foreach (var documentation in annotation.Items.OfType<XmlSchemaDocumentation>())
            {
                ParseMarkup(documentation.Markup);
            }

            _processor.EndAnnotation();
        }

        /// <summary>
        /// Annotation and type are each optional; the attribute's own Start/End pair is reported
        /// regardless.
        /// </summary>
        private void ParseAttribute(XmlSchemaAttribute attribute)
        {
            _processor.StartAttribute(attribute);

            if (attribute.Annotation != null)
            {
                ParseAnnotation(attribute.Annotation);
            }

            if (attribute.AttributeSchemaType != null)
            {
                ParseSchemaType(attribute.AttributeSchemaType);
            }

            _processor.EndAttribute();
        }

        private void ParseObjectTable(XmlSchemaObjectTable attributes)
        {
            // The foreach casts every table value to XmlSchemaAttribute, so the table must hold
            // only attribute uses.
            foreach (XmlSchemaAttribute attribute in attributes.Values)
            {
                ParseAttribute(attribute);
            }
        }

        /// <summary>
        /// Only element nodes are reported, each as its name and InnerText in an empty Start/End
        /// pair. Text and other node kinds in the documentation are skipped.
        /// </summary>
        private void ParseMarkup(IEnumerable<XmlNode> nodes)
        {
            foreach (var xmlElement in nodes.OfType<XmlElement>())
            {
                _processor.StartDocumentationMarkup(xmlElement.Name, xmlElement.InnerText);
                _processor.EndDocumentationMarkup();
            }
        }

        /// <summary>
        /// Checks the content model before the particle. A derived type is therefore walked through
        /// its base type and its own restriction or extension rather than through the merged
        /// ContentTypeParticle. An empty content type reports nothing inside the Start/End pair.
        /// </summary>
        private void ParseComplexType(XmlSchemaComplexType complexType)
        {
            _processor.StartComplexType(complexType);
            ParseAnnotation(complexType.Annotation);

            // The finally calls EndComplexType on every early return and on exceptions thrown
            // inside the try, keeping the callbacks paired.
            try
            {
                if (complexType.ContentModel is XmlSchemaSimpleContent)
                {
                    ParseSimpleContent(complexType.BaseXmlSchemaType, (XmlSchemaSimpleContent)complexType.ContentModel);
                    return;
                }

                if (complexType.ContentModel is XmlSchemaComplexContent)
                {
                    ParseComplexContent(complexType.BaseXmlSchemaType, (XmlSchemaComplexContent)complexType.ContentModel);
                    return;
                }

                if (complexType.ContentType == XmlSchemaContentType.Empty)
                {
                    return;
                }

                if (complexType.ContentTypeParticle is XmlSchemaSequence)
                {
                    ParseSequence((XmlSchemaSequence)complexType.ContentTypeParticle);
                    return;
                }

                if (complexType.ContentTypeParticle is XmlSchemaChoice)
                {
                    ParseChoice((XmlSchemaChoice)complexType.ContentTypeParticle);
                    return;
                }

                if (complexType.ContentTypeParticle is XmlSchemaAll)
                {
                    ParseAll((XmlSchemaAll)complexType.ContentTypeParticle);
                    return;
                }

                // Reached only when the particle is not a sequence, choice or all group.
                UnknownType(complexType.ContentTypeParticle.GetType());
            }
            finally
            {
                _processor.EndComplexType();
            }
        }

        /// <summary>
        /// Items are walked in document order inside a Start/End pair closed by finally. Wildcard
        /// items are passed over silently here, while ParseChoice and ParseParticle report them
        /// through ParseAny.
        /// </summary>
        private void ParseSequence(XmlSchemaSequence sequence)
        {
            _processor.StartSequence(sequence);
            ParseAnnotation(sequence.Annotation);
            try
            {
                foreach (var contentModel in sequence.Items)
                {
                    if (contentModel is XmlSchemaElement)
                    {
                        ParseElement((XmlSchemaElement)contentModel);
                    }
                    else if (contentModel is XmlSchemaChoice)
                    {
                        ParseChoice((XmlSchemaChoice)contentModel);
                    }
                    else if (contentModel is XmlSchemaGroupRef)
                    {
                        ParseGroupRef((XmlSchemaGroupRef)contentModel);
                    }
                    else if (contentModel is XmlSchemaSequence)
                    {
                        ParseSequence((XmlSchemaSequence)contentModel);
                    }
                    else if (!(contentModel is XmlSchemaAny))
                    {
                        UnknownType(contentModel.GetType());
                    }
                }
            }
            finally
            {
                _processor.EndSequence();
            }
        }

        /// <summary>
        /// Stops the base-type recursion at the built-in schema types by checking their namespace.
        /// For a named type restricting xs:string, the base xs:string is walked, but its own base
        /// is not. An anonymous type has an empty namespace, so it is never treated as terminal.
        /// </summary>
        private static bool IsTerminalW3Type(XmlSchemaSimpleType simpleType)
        {
            return simpleType.QualifiedName.Namespace.Contains("www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// The base type is walked inside this type's Start/End pair and before this type's own
        /// content. A restriction's inherited facets are therefore reported before the facets it
        /// adds.
        /// </summary>
        private void ParseSimpleType(XmlSchemaSimpleType simpleType)
        {
            if (simpleType == null)
            {
                return;
            }

            _processor.StartSimpleType(simpleType);
            ParseAnnotation(simpleType.Annotation);

            if (!IsTerminalW3Type(simpleType) &&
                simpleType.BaseXmlSchemaType != null)
            {
                ParseSchemaType(simpleType.BaseXmlSchemaType);
            }

            if (simpleType.Content is XmlSchemaSimpleTypeUnion)
            {
                ParseSimpleTypeUnion((XmlSchemaSimpleTypeUnion)simpleType.Content);
            }
            else if (simpleType.Content is XmlSchemaSimpleTypeList)
            {
                ParseSimpleTypeList((XmlSchemaSimpleTypeList)simpleType.Content);
            }
            else if (simpleType.Content is XmlSchemaSimpleTypeRestriction)
            {
                ParseSimpleTypeRestriction((XmlSchemaSimpleTypeRestriction)simpleType.Content);
            }

            _processor.EndSimpleType();
        }

        /// <summary>
        /// ItemType is the compiled item type; a null list reports nothing.
        /// </summary>
        private void ParseSimpleTypeList(XmlSchemaSimpleTypeList list)
        {
            if (list == null)
            {
                return;
            }

            _processor.StartSimpleTypeList(list);
            ParseSimpleType(list.ItemType);
            _processor.EndSimpleTypeList();
        }

        private void ParseSimpleTypeUnion(XmlSchemaSimpleTypeUnion union)
        {
            _processor.StartSimpleTypeUnion(union);

            // BaseMemberTypes is the compiled member list, so each member type is walked in turn
            // inside the union's Start/End pair.
            foreach (var baseMemberType in union.BaseMemberTypes)
            {
                ParseSimpleType(baseMemberType);
            }
            _processor.EndSimpleTypeUnion();
        }

        /// <summary>
        /// Only the facets are walked here; the restriction's base type was already walked by
        /// ParseSimpleType.
        /// </summary>
        private void ParseSimpleTypeRestriction(XmlSchemaSimpleTypeRestriction restriction)
        {
            _processor.StartSimpleTypeRestriction(restriction);
            ParseObjectCollection(restriction.Facets);
            _processor.EndSimpleTypeRestriction();
        }

        /// <summary>
        /// Every item is cast to XmlSchemaFacet. Numeric facets are dispatched first because the
        /// length and digit facets derive from XmlSchemaNumericFacet. A facet matching none of the
        /// listed types is passed over.
        /// </summary>
        private void ParseObjectCollection(XmlSchemaObjectCollection facets)
        {
            foreach (var t in facets)
            {
                var facet = (XmlSchemaFacet) t;
                if (facet is XmlSchemaNumericFacet)
                {
                    ParseNumericFacet((XmlSchemaNumericFacet) facet);
                }
                else if (facet is XmlSchemaEnumerationFacet)
                {
                    ParseEnumerationFacet((XmlSchemaEnumerationFacet) facet);
                }
                else if (facet is XmlSchemaMaxExclusiveFacet)
                {
                    ParseMaxExclusiveFacet((XmlSchemaMaxExclusiveFacet) facet);
                }
                else if (facet is XmlSchemaMaxInclusiveFacet)
                {
                    ParseMaxInclusiveFacet((XmlSchemaMaxInclusiveFacet) facet);
                }
                else if (facet is XmlSchemaMinExclusiveFacet)
                {
                    ParseMinExclusiveFacet((XmlSchemaMinExclusiveFacet) facet);
                }
                else if (facet is XmlSchemaMinInclusiveFacet)
                {
                    ParseMinInclusiveFacet((XmlSchemaMinInclusiveFacet) facet);
                }
                else if (facet is XmlSchemaPatternFacet)
                {
                    ParsePatternFacet((XmlSchemaPatternFacet) facet);
                }
                else if (facet is XmlSchemaWhiteSpaceFacet)
                {
                    ParseWhiteSpaceFacet((XmlSchemaWhiteSpaceFacet) facet);
                }
            }
        }

        /// <summary>
        /// Any numeric facet subtype outside these five ends the walk through UnknownType.
        /// </summary>
        private void ParseNumericFacet(XmlSchemaNumericFacet facet)
        {
            if (facet is XmlSchemaLengthFacet)
            {
                ParseLengthFacet((XmlSchemaLengthFacet)facet);
            }
            else if (facet is XmlSchemaFractionDigitsFacet)
            {
                ParseFractionDigitsFacet((XmlSchemaFractionDigitsFacet)facet);
            }
            else if (facet is XmlSchemaMaxLengthFacet)
            {
                ParseMaxLengthFacet((XmlSchemaMaxLengthFacet)facet);
            }
            else if (facet is XmlSchemaMinLengthFacet)
            {
                ParseMinLengthFacet((XmlSchemaMinLengthFacet)facet);
            }
            else if (facet is XmlSchemaTotalDigitsFacet)
            {
                ParseTotalDigitsFacet((XmlSchemaTotalDigitsFacet)facet);
            }
            else
            {
                UnknownType(facet.GetType());
            }
        }

        /// <summary>
        /// Each facet is reported as an empty Start/End pair, and the processor reads the facet's
        /// value from the object passed to Start.
        /// </summary>
        private void ParseMinLengthFacet(XmlSchemaMinLengthFacet facet)
        {
            _processor.StartMinLengthFacet(facet);
            _processor.EndMinLengthFacet();
        }       

        private void ParseTotalDigitsFacet(XmlSchemaTotalDigitsFacet facet)
        {
            _processor.StartTotalDigitsFacet(facet);
            _processor.EndTotalDigitsFacet();
        }

        private void ParseMaxLengthFacet(XmlSchemaMaxLengthFacet facet)
        {
            _processor.StartMaxLengthFacet(facet);
            _processor.EndMaxLengthFacet();
        }

        private void ParseFractionDigitsFacet(XmlSchemaFractionDigitsFacet facet)
        {
            _processor.StartFractionDigitsFacet(facet);
            _processor.EndFractionDigitsFacet();
        }

        private void ParseEnumerationFacet(XmlSchemaEnumerationFacet facet)
        {
            _processor.StartEnumerationFacet(facet);
            _processor.EndEnumerationFacet();
        }

        private void ParseLengthFacet(XmlSchemaLengthFacet facet)
        {
            _processor.StartLengthFacet(facet);
            _processor.EndLengthFacet();
        }

        private void ParseMaxExclusiveFacet(XmlSchemaMaxExclusiveFacet facet)
        {
            _processor.StartMaxExclusiveFacet(facet);
            _processor.EndMaxExclusiveFacet();
        }

        private void ParseMaxInclusiveFacet(XmlSchemaMaxInclusiveFacet facet)
        {
            _processor.StartMaxInclusiveFacet(facet);
            _processor.EndMaxInclusiveFacet();
        }

        private void ParseMinExclusiveFacet(XmlSchemaMinExclusiveFacet facet)
        {
            _processor.StartMinExclusiveFacet(facet);
            _processor.EndMinExclusiveFacet();
        }

        private void ParseMinInclusiveFacet(XmlSchemaMinInclusiveFacet facet)
        {
            _processor.StartMinInclusiveFacet(facet);
            _processor.EndMinInclusiveFacet();
        }

        private void ParsePatternFacet(XmlSchemaPatternFacet facet)
        {
            _processor.StartPatternFacet(facet);
            _processor.EndPatternFacet();
        }

        private void ParseWhiteSpaceFacet(XmlSchemaWhiteSpaceFacet facet)
        {
            _processor.StartWhiteSpaceFacet(facet);
            _processor.EndWhiteSpaceFacet();
        }

        /// <summary>
        /// A restriction walks the base type and then its own facets. An extension walks only the
        /// base type; the attributes it adds reach the processor through AttributeUses in
        /// ParseElement.
        /// </summary>
        private void ParseSimpleContent(XmlSchemaType baseSchemaType, XmlSchemaSimpleContent content)
        {
            if (content.Content is XmlSchemaSimpleContentRestriction)
            {
                ParseSimpleContentRestriction(baseSchemaType, (XmlSchemaSimpleContentRestriction)content.Content);
            }
            else if (content.Content is XmlSchemaSimpleContentExtension)
            {
                if (baseSchemaType != null)
                {
                    ParseSchemaType(baseSchemaType);
                }
            }
            else
            {
                UnknownType(content.Content.GetType());
            }
        }

        /// <summary>
        /// There is no Start/End pair of its own, so the facets are reported directly inside the
        /// enclosing complex type's callbacks.
        /// </summary>
        private void ParseSimpleContentRestriction(XmlSchemaType baseSchemaType, XmlSchemaSimpleContentRestriction restriction)
        {
            if (baseSchemaType != null)
            {
                ParseSchemaType(baseSchemaType);
            }

            ParseObjectCollection(restriction.Facets);
        }

        /// <summary>
        /// A restriction restates the full content, so its base type is not walked. An extension
        /// walks the base type first and then its own particle, matching the order in which
        /// extension content follows base content.
        /// </summary>
        private void ParseComplexContent(XmlSchemaType baseSchemaType, XmlSchemaComplexContent content)
        {
            ParseAnnotation(content.Annotation);

            var complexContentRestriction = content.Content as XmlSchemaComplexContentRestriction;
            if (complexContentRestriction != null)
            {
                ParseComplexContentRestriction(complexContentRestriction);
                return;
            }

            var complexContentExtension = content.Content as XmlSchemaComplexContentExtension;
            if (complexContentExtension != null)
            {
                ParseComplexContentExtension(baseSchemaType, complexContentExtension);
                return;
            }

            UnknownType(content.Content.GetType());
        }

        /// <summary>
        /// Particle types outside this list are passed over without a callback or error.
        /// </summary>
        private void ParseParticle(XmlSchemaParticle particle)
        {
            if (particle is XmlSchemaAny)
            {
                ParseAny((XmlSchemaAny)particle);
            }
            else if (particle is XmlSchemaElement)
            {
                ParseElement((XmlSchemaElement)particle);
            }
            else if (particle is XmlSchemaGroupRef)
            {
                ParseGroupRef((XmlSchemaGroupRef)particle);
            }
            else if (particle is XmlSchemaChoice)
            {
                ParseChoice((XmlSchemaChoice)particle);
            }
            else if (particle is XmlSchemaAll)
            {
                ParseAll((XmlSchemaAll)particle);
            }
            else if (particle is XmlSchemaSequence)
            {
                ParseSequence((XmlSchemaSequence)particle);
            }
        }

        private void ParseAny(XmlSchemaAny particle)
        {
            _processor.StartAny(particle);
            _processor.EndAny();
        }

        private void ParseComplexContentRestriction(XmlSchemaComplexContentRestriction content)
        {
            // A restriction with no particle, such as one to empty content, reports nothing.
            if (content.Particle == null)
            {
                return;
            }
            ParseParticle(content.Particle);
        }

        private void ParseComplexContentExtension(XmlSchemaType baseSchemaType,
            XmlSchemaComplexContentExtension content)
        {
            if (baseSchemaType != null)
            {
                ParseSchemaType(baseSchemaType);
            }

            if (content.Particle != null)
            {
                ParseParticle(content.Particle);
            }
        }

        /// <summary>
        /// Every item is cast to XmlSchemaElement, because an all group can contain only element
        /// declarations.
        /// </summary>
        private void ParseAll(XmlSchemaGroupBase all)
        {
            foreach (var t in all.Items)
            {
                var element = (XmlSchemaElement) t;
                ParseElement(element);
            }
        }

        /// <summary>
        /// Always throws, so any group reference in a walked sequence or choice ends the walk.
        /// </summary>
        private static void ParseGroupRef(XmlSchemaGroupRef groupRef)
        {
            throw new NotImplementedException(
                string.Format(CultureInfo.CurrentCulture, "Element {0} is not implemented.", groupRef.GetType()));
        }

        /// <summary>
        /// A choice is bounded when MaxOccurs is below int.MaxValue; an unbounded maxOccurs
        /// compiles to decimal.MaxValue, which fails this test. An unbounded choice emits no choice
        /// or option callbacks, so its items are reported as if they sat inline. A choice nested
        /// directly inside another passes useSameChoice, so it opens no new StartChoice, but its
        /// items still get options. For example, a bounded choice of A and choice(B, C) yields
        /// StartChoice, Option{A}, Option{Option{B}, Option{C}}, EndChoice.
        /// </summary>
        private void ParseChoice(XmlSchemaChoice schemaChoice, bool useSameChoice = false)
        {
            var isBounded = schemaChoice.MaxOccurs < int.MaxValue;
            var isFirst = !useSameChoice;
            if (isFirst && isBounded)
            {
                _processor.StartChoice(schemaChoice);
            }

            // Each item is wrapped in its own option pair when bounded, so the processor can tell
            // the alternatives apart.
            foreach (var contentModel in schemaChoice.Items)
            {
                if (isBounded)
                {
                    _processor.StartChoiceOption();
                }

                var element = contentModel as XmlSchemaElement;
                if (element != null)
                {
                    ParseElement(element);
                }
                else
                {
                    var groupRef = contentModel as XmlSchemaGroupRef;
                    if (groupRef != null)
                    {
                        ParseGroupRef(groupRef);
                    }
                    else
                    {
                        var choice = contentModel as XmlSchemaChoice;
                        if (choice != null)
                        {
                            ParseChoice(choice, useSameChoice: true);
                        }
                        else
                        {
                            var sequence = contentModel as XmlSchemaSequence;
                            if (sequence != null)
                            {
                                // A sequence is walked as one option; a choice inside that
                                // sequence starts a fresh StartChoice, because ParseSequence calls
                                // ParseChoice without useSameChoice.
                                ParseSequence(sequence);
                            }
                            else
                            {
                                var any = contentModel as XmlSchemaAny;
                                if (any != null)
                                {
                                    ParseAny(any);
                                }
                                else
                                {
                                    UnknownType(contentModel.GetType());
                                }
                            }
                        }
                    }
                }

                if (isBounded)
                {
                    _processor.EndChoiceOption();
                }
            }

            // Mirrors the opening condition, so only the outermost bounded choice closes the pair
            // it opened.
            if (isFirst && isBounded)
            {
                _processor.EndChoice();
            }
        }
    }
}
