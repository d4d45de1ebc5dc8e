/*
 * Builds a SchemaInfo model from an XML schema walk: the base class drives paired Start/End
 * callbacks, and this class records simple types with their restrictions, elements with their full
 * paths, occurrence bounds and output order, attributes with their use, and choice groups. Nesting
 * is tracked with stacks, so each End call must match its Start call. Types are looked up by name
 * in SchemaInfo when referenced, so a base or union member type is only inherited if it was
 * registered earlier in the walk; the built-in XSD types are registered in the constructor for
 * that reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Taxes.Restrictions;
using Sollavo.Etl.Xml.Schema;


namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    public class SchemaInfoSchemaProcessor : XmlSchemaProcessorBase
    {
        private readonly Stack<AttributeInfo> _attributeStack = new Stack<AttributeInfo>();

        private readonly Stack<ElementInfo> _elementStack = new Stack<ElementInfo>();

        private readonly Stack<TypeInfo> _typeStack = new Stack<TypeInfo>();
        /// <summary>
        /// Each entry pairs a choice with the element-stack depth at which it was opened.
        /// </summary>
        private readonly Stack<Tuple<ChoiceInfo, int>> _choiceStack = new Stack<Tuple<ChoiceInfo, int>>();

        private readonly Stack<TypeInfo> _unionTypes = new Stack<TypeInfo>();

        /// <summary>
        /// Only the count is used, to tell whether a sequence is open; the pushed values are never
        /// read.
        /// </summary>
        private readonly Stack<int> _sequenceValues = new Stack<int>();

        private readonly SchemaInfo _info;
        private bool _inAttribute;
        private RestrictionBuilder _restrictionBuilder;
        /// <summary>
        /// A single counter for the whole walk, never reset per sequence, so output orders increase
        /// across all sequences in schema order.
        /// </summary>
        private int _sequenceOrder;


        public SchemaInfoSchemaProcessor(SchemaInfo si)
        {
            _info = si;
            AddDefaultTypes();
        }

        public void AddDefaultTypes()
        {
            _info.Add(CreateType("string", new StringTypeRestriction()));
            _info.Add(CreateType("anyURI", new StringTypeRestriction()));
            _info.Add(CreateType("gYearMonth", new StringTypeRestriction()));
            _info.Add(CreateType("gMonth", new StringTypeRestriction()));
            _info.Add(CreateType("gMonthDay", new StringTypeRestriction()));
            _info.Add(CreateType("gYear", new StringTypeRestriction()));

            _info.Add(CreateTypeType<int>("nonNegativeInteger"));
            _info.Add(CreateTypeType<int>("positiveInteger"));
            _info.Add(CreateTypeType<int>("negativeInteger"));
            _info.Add(CreateTypeType<bool>("boolean"));
            _info.Add(CreateTypeType<long>("long"));
            _info.Add(CreateTypeType<int>("integer"));
            _info.Add(CreateTypeType<double>("decimal"));
            _info.Add(CreateTypeType<DateTime>("date"));
            _info.Add(CreateTypeType<DateTime>("dateTime"));
        }

        private static TypeInfo CreateType(string name, Restriction restriction)
        {
            var info = new TypeInfo {Name = name};
            info.Add(restriction);
            return info;
        }

        /// <summary>
        /// Registers a built-in XSD type whose only restriction is that values convert to the CLR
        /// type T, for example "decimal" maps to double.
        /// </summary>
        private static TypeInfo CreateTypeType<T>(string name)
        {
            return CreateType(name, new TypeRestriction<T>
            {
                Type = typeof(T)
            });
        }

        public override void StartSimpleTypeRestriction(
            XmlSchemaSimpleTypeRestriction node)
        {
            base.StartSimpleTypeRestriction(node);
            // The builder is kept until the next restriction starts; the facet callbacks below add
            // to whichever builder is current.
            _restrictionBuilder = new RestrictionBuilder(node.BaseTypeName != null
                ? node.BaseTypeName.Name
                : string.Empty);
        }

        public override void EndSimpleTypeRestriction()
        {
            base.EndSimpleTypeRestriction();

            // A restriction that builds to null adds nothing to the enclosing type.
            if (_restrictionBuilder.ToRestriction() is var restriction &&
                restriction == null)
            {
                return;
            }

            // The restriction belongs to the simple type opened by StartSimpleType, which is still
            // on top of the type stack.
            var typeInfo = _typeStack.Peek();
            if (_restrictionBuilder.HasBaseType)
            {
                // The base type's restrictions are copied ahead of the new one, so the type
                // carries both; a base type not yet registered is silently skipped.
                if (_info.GetTypeInfo(_restrictionBuilder.BaseTypeName) is var baseType &&
                    baseType != null)
                {
                    typeInfo.AddRange(baseType.Restrictions);
                }
            }

            typeInfo.Add(restriction);
        }

        public override void StartEnumerationFacet(
            XmlSchemaEnumerationFacet node)
        {
            base.StartEnumerationFacet(node);

            _restrictionBuilder.AddEnumeration(node.Value);
        }

        public override void StartPatternFacet(XmlSchemaPatternFacet node)
        {
            base.StartPatternFacet(node);
            _restrictionBuilder.AddPattern(node.Value);
        }

        public override void StartTotalDigitsFacet(
            XmlSchemaTotalDigitsFacet node)
        {
            base.StartTotalDigitsFacet(node);
            _restrictionBuilder.AddFacet(new TotalDigitsFacet
            {
                Length = Convert.ToInt32(node.Value)
            });
        }

        public override void StartFractionDigitsFacet(
            XmlSchemaFractionDigitsFacet node)
        {
            base.StartFractionDigitsFacet(node);
            _restrictionBuilder.AddFacet(new FractionDigitsFacet
            {
                Length = Convert.ToInt32(node.Value)
            });
        }

        public override void StartSimpleType(XmlSchemaSimpleType node)
        {
            base.StartSimpleType(node);

            var baseName = string.Empty;
            if (node.BaseXmlSchemaType != null)
            {
                // node.BaseXmlSchemaType.Name is sometimes empty string; fall back to the qualified name
                baseName = node.BaseXmlSchemaType.Name;
                if (string.IsNullOrEmpty(baseName))
                {
                    baseName = node.BaseXmlSchemaType.QualifiedName.Name;
                }
            }

            var typeInfo = new TypeInfo {Name = node.Name};

            if (!string.IsNullOrEmpty(baseName))
            {
                if (_info.GetTypeInfo(baseName) is var baseType &&
                    baseType != null)
                {
                    typeInfo.BaseType = baseType;
                    typeInfo.AddRange(baseType.Restrictions);
                }
            }

            // Only named types are registered for lookup by later references; anonymous inline
            // types get a generated name and are reachable only through whatever they are attached
            // to.
            if (!string.IsNullOrEmpty(typeInfo.Name))
            {
                _info.Add(typeInfo);
            }
            else
            {
                typeInfo.GenerateName();
            }

            _typeStack.Push(typeInfo);
        }

        public override void EndSimpleType()
        {
            var typeInfo = _typeStack.Pop();

            // A generated, non-empty type ending while a union is open becomes a member of that
            // union instead of being attached to an element or attribute, and the method returns
            // early.
            if (typeInfo.IsGeneratedType &&
                !typeInfo.IsEmptyType &&
                _unionTypes.Count > 0)
            {
                // this might be anonymous type inside of a union type
                // This is "inline" simple type. If so, we need to pull it into union type and "rename"
                var unionParentType = _unionTypes.Peek();
                unionParentType.Add(typeInfo);
                return;
            }

            // Otherwise the type describes the attribute being declared, or failing that the
            // current element; a top-level named type has no element and stays only in SchemaInfo.
            if (_inAttribute)
            {
                var attributeInfo = GetCurrentAttribute();
                attributeInfo.TypeInfo = typeInfo;
            }
            else
            {
                var elementInfo = GetCurrentElement();
                if (elementInfo != null)
                {
                    elementInfo.TypeInfo = typeInfo;
                }
            }
            base.EndSimpleType();
        }

        public override void StartSimpleTypeUnion(
            XmlSchemaSimpleTypeUnion node)
        {
            base.StartSimpleTypeUnion(node);
            // The union belongs to the simple type currently being declared, which stays on the
            // union stack so inline member types can join it in EndSimpleType.
            var typeInfo = _typeStack.Peek();
            _unionTypes.Push(typeInfo);

            if (node.MemberTypes != null)
            {
                // Member types named in memberTypes are resolved now; names not yet registered are
                // dropped by WhereNotNull.
                var unionMemberTypes =
                    node.MemberTypes.Select(memberName => _info.GetTypeInfo(memberName.Name))
                        .WhereNotNull();

                typeInfo.AddRange(unionMemberTypes);
            }
        }

        public override void EndSimpleTypeUnion()
        {
            _unionTypes.Pop();
            base.EndSimpleTypeUnion();
        }

        public override void StartElement(XmlSchemaElement node)
        {
            var info = new ElementInfo
            {
                Name = node.QualifiedName.Name,
            };

            // Built before the new element is pushed, so the parent's path is prefixed, for
            // example "Return/ReturnData" plus "IRS1040" gives "Return/ReturnData/IRS1040".
            info.FullName = GetFullNameForItem(info);

            if (InSequence)
            {
                info.OutputOrder = GetNextSequence();
            }

            info.MinOccurs = GetMinOccurs(node);
            info.MaxOccurs = GetMaxOccurs(node);
            info.IsQualified = IsElementQualified(node);
            // Unqualified elements get an empty namespace rather than the schema's target
            // namespace.
            info.Namespace = (info.IsQualified) ? node.QualifiedName.Namespace : string.Empty;
            info.SourceUri = node.SourceUri;
            info.LineNumber = node.LineNumber;
            info.LinePosition = node.LinePosition;

            if (InChoice)
            {
                var choiceInfo = GetCurrentChoice();
                var choice = choiceInfo.Item1;
                var level = choiceInfo.Item2;

                // Only elements declared directly in the choice get a case id: if the choice
                // opened with two elements on the stack, a child element there sees count 2 and
                // gets a case, while that child's own children see 3 and do not.
                if (_elementStack.Count == level && !choice.IsNull)
                {
                    info.ChoiceInfo = choice;
                    info.ChoiceCaseId = choice.GetNextCaseId();
                }
            }

            if (_elementStack.Count > 0)
            {
                var parent = GetCurrentElement();
                parent.Add(info);
            }

            // The instance returned by SchemaInfo is the one pushed, so children and attributes
            // declared inside attach to it.
            info = _info.Add(info);
            _elementStack.Push(info);
        }

        public override void EndElement()
        {
            _elementStack.Pop();
        }

        private ElementInfo GetCurrentElement()
        {
            if (_elementStack.Count == 0)
            {
                return null;
            }

            return _elementStack.Peek();
        }

        private string GetFullNameForItem(ElementInfo info)
        {
            var current = GetCurrentElement();
            if (current == null)
            {
                return info.Name;
            }

            var currentName = current.FullName;
            return currentName + "/" + info.Name;
        }

        public override void StartAttribute(XmlSchemaAttribute node)
        {
            // documentName is not recorded as an attribute; its fixed value becomes the enclosing
            // element's DocumentName, and the early return leaves _inAttribute false so
            // EndAttribute ignores it.
            if (node.QualifiedName.Name.Equals("documentName"))
            {
                _elementStack.Peek().DocumentName = node.FixedValue;
                return;
            }

            var info = new AttributeInfo
            {
                Name = node.QualifiedName.Name,
                DefaultValue = node.DefaultValue,
                FixedValue = node.FixedValue,
                IsQualified = IsAttributeQualified(node)
            };
            info.Namespace = (info.IsQualified) ? node.QualifiedName.Namespace : string.Empty;

            // Under the "efast" default prefix, contentType is forced to be qualified in its
            // declared namespace regardless of the form setting.
            if (_info.DefaultNamespace.Prefix == "efast" &&
                info.Name == "contentType")
            {
                info.IsQualified = true;
                info.Namespace = node.QualifiedName.Namespace;
            }

            switch (node.Use)
            {
                case XmlSchemaUse.None:
                    info.Use = ValueUse.None;
                    break;
                case XmlSchemaUse.Optional:
                    info.Use = ValueUse.Optional;
                    break;
                case XmlSchemaUse.Prohibited:
                    info.Use = ValueUse.Prohibited;
                    break;
                case XmlSchemaUse.Required:
                    info.Use = ValueUse.Required;
                    break;
                // Any unrecognised use value is treated as None.
                default:
                    info.Use = ValueUse.None;
                    break;
            }

            var current = GetCurrentElement();
            current.Add(info);
            _attributeStack.Push(info);
            _inAttribute = true;
        }

        public override void EndAttribute()
        {
            if (!_inAttribute)
            {
                return;
            }

            var info = _attributeStack.Pop();
            // The fixed value of either version attribute is recorded as the schema version on the
            // root element info.
            if (info.Name == "returnVersion" ||
                info.Name == "stateSchemaVersion")
            {
                info.Root.SchemaVersion = info.FixedValue;
            }

            // A single flag suffices because attribute declarations do not nest.
            _inAttribute = false;
        }

        private AttributeInfo GetCurrentAttribute()
        {
            return _attributeStack.Peek();
        }

        private bool InSequence => _sequenceValues.Count > 0;

        /// <summary>
        /// Pre-increment means the first element in the walk gets order 1; 0 is only returned from
        /// the logged path outside a sequence.
        /// </summary>
        private int GetNextSequence()
        {
            if (!InSequence)
            {
                Log.Debug(
                    "Invalid call to GetNextSequence when not currently in an xsd sequence.");
                return 0;
            }

            return ++_sequenceOrder;
        }

        public override void StartSequence(XmlSchemaSequence node)
        {
            base.StartSequence(node);
            _sequenceValues.Push(0);
        }

        public override void EndSequence()
        {
            _sequenceValues.Pop();
        }

        private bool InChoice => _choiceStack.Count > 0;

        /// <summary>
        /// Gets the current choice
        /// </summary>
        /// <returns>A tuple of ChoiceInfo and int where int represents the element level the choice was declared in.</returns>
        private Tuple<ChoiceInfo, int> GetCurrentChoice()
        {
            if (_choiceStack.Count >= 1)
            {
                return _choiceStack.Peek();
            }

            // The -1 level can never equal an element-stack count, so the null choice never gets
            // assigned to an element.
            return Tuple.Create(ChoiceInfo.Null, -1);
        }

        public override void StartChoice(XmlSchemaChoice node)
        {
            base.StartChoice(node);
            var choice = _info.Add(new ChoiceInfo());

            if (InChoice)
            {
                choice.ParentChoice = _choiceStack.Peek().Item1;
            }

            // XmlSchemaChoice stores occurrences as decimals; values at or above Int32.MaxValue,
            // such as unbounded, are clamped because Convert.ToInt32 would otherwise overflow.
            choice.MinOccurs = Convert.ToInt32(node.MinOccurs);
            choice.MaxOccurs = node.MaxOccurs >= Int32.MaxValue
                ? Int32.MaxValue
                : Convert.ToInt32(node.MaxOccurs);

            // Records the current element depth so StartElement can tell direct choice members
            // from deeper descendants.
            _choiceStack.Push(Tuple.Create(choice, _elementStack.Count));
        }


        public override void EndChoice()
        {
            _choiceStack.Pop();
            base.EndChoice();
        }

        #region static variables

        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        #endregion
    }
}
