/*
 * Wraps a value-tree node with the schema description (element or attribute) that governs it, and
 * derives required-ness, emptiness and output order from that description. ElementInfo,
 * AttributeInfo and HasElementInfo are all views of the single NodeInfo property, so at most one
 * of the two typed views is non-null. The emptiness checks on children and descendants ignore
 * attribute nodes. CreateNode makes the base class build MefValueNode children, so the whole tree
 * carries these rules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;
// ReSharper disable PossibleMultipleEnumeration

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model
{
    [DebuggerDisplay("ValueNode(Slot: {Slot})")]
    public class MefValueNode : ValueNode
    {
        public MefValueNode(ValueNode parent, DataSlotSegment segment)
          : base(parent, segment)
        {
        }

        public MefValueNode(ValueNode parent, DataSlotSegment segment, IDataValue value)
          : base(parent, segment, value)
        {
        }

        public SchemaInfoBase NodeInfo { get; set; }

        public int ValueId { get; set; }

        public ElementInfo ElementInfo => NodeInfo as ElementInfo;

        public AttributeInfo AttributeInfo => NodeInfo as AttributeInfo;

        public bool HasElementInfo => NodeInfo is ElementInfo;

        /// <summary>
        /// Collects every node it is handed into the supplied list, then recurses into that node's
        /// Children, so the list ends up holding the subtree in depth-first pre-order.
        /// </summary>
        private class GetAllChildrenVisitor : IValueNodeVisitor<MefValueNode>
        {
            private readonly IList<MefValueNode> _list;

            public GetAllChildrenVisitor(IList<MefValueNode> list)
            {
                _list = list;
            }

            public string Name => "GetallChildrenVisitor";

            public void Visit(MefValueNode node)
            {
                _list.Add(node);

                node.Children.ForEach(c => c.Visit(this));
            }
        }

        /// <summary>
        /// -1 means no explicit order has been set; assigning -1 again restores the schema-derived
        /// fallback.
        /// </summary>
        private int _outputOrder = -1;
        public int OutputOrder
        {
            get
            {
                // Without an explicit value, the order comes from the element's schema
                // OutputOrder, or 0 for attribute nodes and nodes with no schema info.
                if (_outputOrder == -1)
                {
                    var info = ElementInfo;
                    if (info != null)
                    {
                        return info.OutputOrder;
                    }

                    return 0;
                }

                return _outputOrder;
            }
            set => _outputOrder = value;
        }

        public override bool IsRequired
        {
            get
            {
                // Precedence: MustExist wins, then the element's MinOccurs (for example MinOccurs
                // 0 means optional), then the attribute's Use, and only then the base rule.
                if (MustExist)
                {
                    return true;
                }

                var elementInfo = ElementInfo;
                if (elementInfo != null)
                {
                    return elementInfo.MinOccurs > 0;
                }

                var attributeInfo = AttributeInfo;
                if (attributeInfo != null)
                {
                    return attributeInfo.Use == ValueUse.Required;
                }

                return base.IsRequired;
            }
            // Required-ness is derived entirely from MustExist and the schema info, so it cannot
            // be assigned directly.
            set => throw new InvalidOperationException("Setting IsRequired on MefValueNode is not allowed.");
        }

        public override bool ValueIsEmpty
        {
            get
            {
                object value = Value;
                if (value == null)
                {
                    return true;
                }

                // The trim happens before the MustExist check, so a null value counts as empty
                // even when the node must exist, but any other value does not.
                var stringValue = value.ToString().Trim();

                if (MustExist)
                {
                    return false;
                }

                // Check for empty conditions
                if (string.IsNullOrEmpty(stringValue))
                {
                    return true;
                }

                // These are comparisons to "equal" versions of this... strings, "0" for double, "false" for bool.
                if (value.Equals("0") || value.Equals("false"))
                {
                    return true;
                }

                // "Real types"
                if (value is double szero && value.Equals(0.0))
                {
                    return true;
                }

                if (value is bool sbool && value.Equals(false))
                {
                    return true;
                }

                return base.ValueIsEmpty;
            }
        }

        public bool ChildrenAreEmpty
        {
            get
            {
                // Looks only at direct children; a node with no non-attribute children counts as
                // having empty children.
                var nonAttributeChildren = Children.Where(c => !c.IsAttribute);
                var nonEmptyNonAttributeChildren = nonAttributeChildren.Where(c => !c.ValueIsEmpty);
                return !nonEmptyNonAttributeChildren.Any();
            }
        }

        public bool HasAnyNonEmptyGrandchildren
        {
            get
            {
                var children = new List<MefValueNode>();
                // Unlike ChildrenAreEmpty, this walks the whole subtree, so a non-empty value at
                // any depth makes the result true.
                Visit(new GetAllChildrenVisitor(children));
                return children.Any(n => !n.IsAttribute && !n.ValueIsEmpty);
            }
        }

        protected override ValueNode CreateNode(ValueNode parent, DataSlotSegment segment)
        {
            return new MefValueNode(parent, segment);
        }
    }
}
