/*
 * Describes a schema element: occurrence bounds (default 1..1), output order, the choice it
 * belongs to (if any), and its child elements and attributes. A child added without a Root takes
 * the parent's Root. Attributes are unique by name, compared without regard to case, while child
 * elements are appended without any duplicate check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    [DebuggerDisplay("Element(Name:{Name}, OutputOrder:{OutputOrder}, FullName:{FullName})")]
    public class ElementInfo : SchemaInfoBase
    {
        private readonly IDictionary<string, AttributeInfo> _attributes;
        private readonly IList<ElementInfo> _elements = new List<ElementInfo>();

        public ElementInfo()
        {
            // Attribute names are compared ignoring case, so "Id" and "ID" count as one attribute.
            _attributes= new Dictionary<string, AttributeInfo>(StringComparer.OrdinalIgnoreCase);
            MinOccurs = 1;
            MaxOccurs = 1;
            // The Null sentinel means the element is not in a choice, so IsChildElement is false
            // until a real ChoiceInfo is set.
            ChoiceInfo = ChoiceInfo.Null;
        }

        public int MinOccurs { get; set; }
        public int MaxOccurs { get; set; }

        public int OutputOrder { get; set; }
        public string DocumentName { get; set; }

        public ChoiceInfo ChoiceInfo { get; set; }
        public int ChoiceCaseId { get; set; }
        public bool IsChoiceElement
        {
            get { return !ChoiceInfo.IsNull; }
        }

        public IEnumerable<AttributeInfo> Attributes
        {
            [DebuggerStepThrough]
            get
            {
                return _attributes.Values;
            }
        }

        public IEnumerable<ElementInfo> Elements
        {
            [DebuggerStepThrough]
            get
            {
                return _elements;
            }
        }

        public ElementInfo Add(ElementInfo info)
        {
            // Root is held through a weak reference. If this element's Root is itself null,
            // because it was never set or was collected, the child stays without one.
            if (info.Root == null)
            {
                info.Root = Root;
            }
            // No duplicate check: the same instance or the same name can appear more than once, in
            // insertion order.
            _elements.Add(info);
            return info;
        }

        public AttributeInfo Add(AttributeInfo info)
        {
            // On a name clash the stored attribute is returned and the argument is dropped, so
            // callers must use the return value.
            if (_attributes.ContainsKey(info.Name))
            {
                return GetAttribute(info.Name);
            }
            if (info.Root == null)
            {
                info.Root = Root;
            }
            _attributes.Add(info.Name, info);
            return info;
        }

        private AttributeInfo GetAttribute(string name)
        {
            return _attributes[name];
        }
    }
}
