/*
 * Prunes empty nodes from a MefValueNode tree bottom-up. After a node's children are visited, it
 * removes leaf or attribute-only children that are not required and whose value counts as empty.
 * For two exact target names, it also removes form nodes that belong to the other filing kind. If
 * the node is then empty with only empty leaf children, its non-attribute children and empty
 * attributes are removed, and a remaining pair of documentId and softwareId attributes is removed
 * too. A node counts as required through MustExist, IsRequired and MinOccurs, measured against
 * siblings with the same segment id that carry data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Visitors;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class MefPruningVisitor : PruningVisitor<MefValueNode>
    {
        /// <summary>
        /// These path fragments are matched with Contains, so they match anywhere inside an
        /// element's full name.
        /// </summary>
        private const string NyFormsXPath = "ReturnState/ReturnDataState/processBO/composition/forms/";
        private const string NyIt370XPath = "ReturnState/ReturnDataState/processBO/composition/forms/IT370";
        private const string NyRtnHeaderXPath = "ReturnState/ReturnDataState/processBO/composition/forms/rtnHeader";
        private const string NyDependentXPath = "ReturnState/ReturnDataState/processBO/dependent";
        private readonly IEtlTarget _target;
        public MefPruningVisitor(IEtlTarget target)
        {
            _target = target;
        }


        public override string Name => "MefValuePruning";

        public override void Visit(MefValueNode node)
        {
            node.Children.ForEach(n => n.Visit(this));

            // Children are pruned before this level decides, and ToList materialises the list
            // before RemoveChild changes Children.
            var removeNodes = node.Children.OfType<MefValueNode>().Where(CanRemoveNode).ToList();
            removeNodes.ForEach(n => node.RemoveChild(n));

            // This applies only when the node's value is empty, all children are empty, there are
            // no grandchildren and no child must exist.
            if ( node.HasChildren && NodeValueIsEmpty(node) && node.ChildrenAreEmpty && !node.HasGrandChildren && !node.HasChildrenThatMustExist )
            {
                // Every non-attribute child goes, along with every attribute whose value counts as
                // empty; attributes with values stay.
                removeNodes = node.Children.OfType<MefValueNode>().Where(child => !child.IsAttribute || (child.IsAttribute && NodeValueIsEmpty(child))).ToList();
                removeNodes.ForEach(n => node.RemoveChild(n));
                // If exactly documentId and softwareId remain, they are removed as well, leaving
                // the node without children.
                if ( OnlyHasDocumentAndSoftwareIdAttributes(node) )
                {
                    List<ValueNode> nodes = node.Children.ToList();
                    nodes.ForEach(n => node.RemoveChild(n));
                }
            }
        }

        private static bool OnlyHasDocumentAndSoftwareIdAttributes( MefValueNode node )
        {
            // A node with fewer than four slot segments that is its parent's only non-attribute
            // child keeps its attributes.
            if ( node.Slot.SegmentCount < 4 && node.Parent.Children.Count(c => !c.IsAttribute) == 1 )
            {
                return false;
            }

            if ( node.ChildCount != 2 )
            {
                return false;
            }

            List<ValueNode> attributes = node.Children.Where(n => n.IsAttribute).ToList();
            if ( attributes.Count != 2 )
            {
                return false;
            }

            string one = attributes[0].Segment.Id;
            string two = attributes[1].Segment.Id;
            bool showHideIfElement = ( one.Equals("documentId") || two.Equals("documentId") ) &&
                                     ( one.Equals("softwareId") || two.Equals("softwareId") );
            return showHideIfElement;
        }

        private bool CanRemoveNode( MefValueNode node )
        {
            // Name matches are exact. "MEF.NY.EXT" drops non-extension form and dependent nodes,
            // and "MEF.NY" drops IT370 nodes, whatever their values.
            bool isNyEx = _target.Name == "MEF.NY.EXT";
            bool isNonNyEx = _target.Name == "MEF.NY";
            if ( isNyEx && NodeIsNyNonExtensionFormNode(node) 
                 || isNonNyEx && NodeIsNyExtensionFormNode(node) 
            ) 
            {
                return true;
            }


            var attributeChildren = node.Children.Where(n => n.IsAttribute).ToList();
            bool childrenAreAllAttributes = attributeChildren.Count == node.ChildCount;

            // A node qualifies only if it has no children or only attribute children and is not
            // required; it is then removed when its value counts as empty.
            if ((!node.HasChildren || node.HasChildren && childrenAreAllAttributes) && !NodeIsRequired(node) )
            {
                return NodeValueIsEmpty(node);
            }
            return false;
        }

        private static bool NodeIsNyExtensionFormNode(MefValueNode node)
        {
            if (node.ElementInfo == null || ! node.ElementInfo.FullName.Contains(NyFormsXPath) )
            {
                return false;
            }
            return node.ElementInfo.FullName.Contains(NyIt370XPath);
        }

        private static bool NodeIsNyNonExtensionFormNode(MefValueNode node)
        {
            if (node.ElementInfo == null)
            {
                return false;
            }

            if (node.ElementInfo.FullName.Contains(NyDependentXPath))
            {
                return true;
            }

            if ( !node.ElementInfo.FullName.Contains(NyFormsXPath) )
            {
                return false;
            }
            // Under the forms path, IT370 and rtnHeader nodes are not non-extension forms, while
            // anything under the dependent path always is.
            return !node.ElementInfo.FullName.Contains(NyIt370XPath) && !node.ElementInfo.FullName.Contains(NyRtnHeaderXPath);
        }

        private static bool NodeValueIsEmpty(MefValueNode node)
        {
            if (node.ElementInfo != null && node.ElementInfo.FullName.Contains(NyFormsXPath))
            {
                return NyClaimedNodeValueIsEmpty(node);
            }

            return node.ValueIsEmpty || NodeValueIsDefaultValue(node);
        }

        private static bool NyClaimedNodeValueIsEmpty(MefValueNode node)
        {
            // Every attribute counts here, not just those named claimed. For example, an empty
            // documentId attribute makes the node empty.
            List<ValueNode> claimedAttributes = node.Children.Where(n => n.IsAttribute).ToList();
            if (claimedAttributes.Count == 0)
            {
                return node.ValueIsEmpty || NodeValueIsDefaultValue(node);
            }

            foreach (ValueNode attribute in claimedAttributes)
            {
                object value = attribute.Value;
                if (value == null)
                {
                    return true;
                }

                if (string.IsNullOrEmpty(value.ToString().Trim()))
                {
                    return true;
                }

                // Equals on the object itself matches only string values "0" or "false".
                if (value.Equals("0") || value.Equals("false"))
                {
                    return true;
                }

                if (value is double && value.Equals(0d))
                {
                    return true;
                }

                if (value is bool && value.Equals(false))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool NodeValueIsDefaultValue( ValueNode node )
        {
            string v = node.Value.ToString();

            // The comparison is case-sensitive, so "False" and "0" match but the string "false"
            // does not.
            return v.Equals(bool.FalseString) || v.Equals("0");
        }

        private static bool NodeIsRequired( MefValueNode node )
        {
            if ( node.MustExist )
            {
                return true;
            }
            // IsRequired is false here, so this returns false.
            if ( !node.IsRequired )
            {
                return node.IsRequired;
            }

            ElementInfo info = node.ElementInfo;
            if ( info == null )
            {
                return node.IsRequired;
            }

            // When minOccurs is 0, this returns IsRequired, which is true at this point.
            int minOccurs = info.MinOccurs;
            if ( minOccurs == 0 )
            {
                return node.IsRequired;
            }

            var segment = node.Segment;
            // This counts siblings with the same segment id, excluding the node itself, that have
            // a value or children.
            int similarNodeCountWithValueOrChildren = node.Parent.Children.Count(child => IsMatchingNodeWithValueOrChildren(child, node, segment));
            if ( similarNodeCountWithValueOrChildren == 0 && ParentHasAllEmptyChildrenAndIsNotRequired((MefValueNode)node.Parent) )
            {
                return false;
            }

            // Example with minOccurs 2: one other sibling with data gives 1 < 2, so the node is
            // required; two give not required; none gives IsRequired, which is true.
            return similarNodeCountWithValueOrChildren > 0 ? similarNodeCountWithValueOrChildren < minOccurs : node.IsRequired;
        }

        private static bool ParentHasAllEmptyChildrenAndIsNotRequired( MefValueNode parent )
        {
            // A parent without ElementInfo gets MinOccurs 0 and so counts as not required.
            bool parentIsRequired = GetMinOccurs(parent) != 0;
            return !parentIsRequired && parent.ChildrenAreEmpty && !parent.HasChildrenThatMustExist;
        }

        private static bool IsMatchingNodeWithValueOrChildren( ValueNode child, MefValueNode node, DataSlotSegment segment )
        {
            if ( ReferenceEquals(child, node) )
            {
                return false;
            }
            return child.Segment.Id == segment.Id && ( !child.ValueIsEmpty || child.HasChildren );
        }

        private static int GetMinOccurs( MefValueNode node )
        {
            return node.ElementInfo?.MinOccurs ?? 0;
        }
    }
}
