/*
 * Removes surplus schema choice cases from a tree of MefValueNode elements, working bottom-up. At
 * each non-attribute node, the child elements that are choice cases are grouped by choice id.
 * CanRemove then judges each case against the other cases present in its group. A case is dropped
 * when it is optional and empty, when its choice is optional or nested and the case is empty, when
 * it is empty while a sibling case has content, or when the whole group is empty and it is not the
 * first case. For some target-name prefixes, cases with non-empty grandchildren are spared at
 * certain slots. Emptiness treats "0" and "false" as empty unless the node must exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{

    public class ChoiceNodeVisitor : IValueNodeVisitor<MefValueNode>
    {
        private readonly IEtlSession _session;
        /// <summary>
        /// Only the target's Name is read, to pick which target-specific filters apply below.
        /// </summary>
        private readonly IEtlTarget _target;

        public ChoiceNodeVisitor( IEtlSession session, IEtlTarget target )
        {
            _session = session;
            _target = target;
        }

        public string Name => "ChoiceNodeSelectionAndRemoval";

        public void Visit( MefValueNode node )
        {
            // Children are processed first, so nested choice groups are already pruned when this
            // node inspects its cases' grandchildren.
            node.Children.ForEach( c => c.Visit( this ) );

            if ( node.IsAttribute )
            {
                return;
            }

            // Only children that carry choice element info take part. For example, two present
            // cases of choice 5 form one group whose Cases holds both.
            var choiceGroups = from c in node.Children.OfType<MefValueNode>() where c.ElementInfo != null && c.ElementInfo.IsChoiceElement
                               group c by c.ElementInfo.ChoiceInfo.Id
                               into g
                               select new { ChoiceGroupId = g.Key, Cases = g };

            if ( !choiceGroups.Any() )
            {
                return;
            }

            // The schema root resolves each group's choice definition from its id.
            SchemaInfo rootInfo = node.ElementInfo.Root;

            // ToList materialises the result before any removal, so the lazy grouping over
            // Children is not enumerated while Children changes.
            List<MefValueNode> nodesToRemove = (from choiceGroup in choiceGroups
                                                let choice = rootInfo.GetChoice(choiceGroup.ChoiceGroupId)
                                                select choiceGroup.Cases.Where(choiceNode => CanRemove(choice, choiceNode, choiceGroup.Cases)))
                                               .SelectMany(i => i)
                                               .ToList();

            if ( nodesToRemove.Count == 0 )
            {
                return;
            }

            // Example: for a target named "MEF.PAS…" at slot ReturnState/ReturnDataState, a
            // FormRCT101 case with non-empty grandchildren is kept, and every other removal
            // stands.
            bool forTaxableNatives = _target.Name.StartsWith("MEF.PAS") || _target.Name.StartsWith("MEF.PAC");
            if ( forTaxableNatives && node.Slot.ToNonInstanceSlot().Id.Equals("ReturnState/ReturnDataState") )
            {
                nodesToRemove = nodesToRemove.Where(dc => dc.Segment.Id != "FormRCT101" || !dc.HasAnyNonEmptyGrandchildren).ToList();
            }

            bool forTaxed = _target.Name.StartsWith("MEF.TNC") || _target.Name.StartsWith("MEF.TNS") || _target.Name.StartsWith("MEF.TNP");
            // For these prefixes at the same slot, every case with non-empty grandchildren is
            // kept.
            if ( forTaxed && node.Slot.ToNonInstanceSlot().Id.Equals("ReturnState/ReturnDataState") )
            {
                nodesToRemove = nodesToRemove.Where(dc => !dc.HasAnyNonEmptyGrandchildren).ToList();
            }

            bool forCala = _target.Name.StartsWith("MEF.CAC") || _target.Name.StartsWith("MEF.CAS") || _target.Name.StartsWith("MEF.CAP");
            // StartsWith on the slot id applies this filter to every slot whose id begins with the
            // given prefix, not just one exact slot.
            if ( forCala && node.Slot.ToNonInstanceSlot().Id.StartsWith("CA-Return/CA-ReturnData") )
            {
                nodesToRemove = nodesToRemove.Where(dc => !dc.HasAnyNonEmptyGrandchildren).ToList();
            }

            nodesToRemove.ForEach(de => node.RemoveChild(de));
        }

        /// <summary>
        /// Returns true when any of four rules holds: the node is optional and empty; the choice is
        /// optional or nested and the node is empty; the node is empty while some present case has
        /// content; or every case is empty and the node's case id is above 1.
        /// </summary>
        private static bool CanRemove( ChoiceInfo choiceInfo, MefValueNode node, IEnumerable<MefValueNode> presentCases )
        {
            bool grandChildrenAreEmpty = !node.HasAnyNonEmptyGrandchildren;
            bool nodeIsNotRequiredAndEmpty = NodeIsNotRequiredAndEmpty(node, grandChildrenAreEmpty);
            bool choiceIsNotRequiredAndNodeIsEmpty = ChoiceIsNotRequiredAndNodeEmpty(choiceInfo, node, grandChildrenAreEmpty);
            // presentCases includes the node itself, so a non-empty node makes this true. Its own
            // rule still fails, though, because that rule requires the node to be empty.
            bool hasNonEmptyCases = presentCases.Any( c => c.HasAnyNonEmptyGrandchildren || HasValueOrChildrenHaveValue(c));
            bool choiceNodeIsEmptyAndChoiceGroupHasNonEmptyNode = NodeIsEmptyAndChoiceHasNonEmptyNode(node, hasNonEmptyCases, grandChildrenAreEmpty) ||
                                                                  AllNodesAreEmptyAndNodeIsNotFirstChoiceOption(node, hasNonEmptyCases);

            bool removeDueToRequirements = nodeIsNotRequiredAndEmpty || choiceIsNotRequiredAndNodeIsEmpty;
            removeDueToRequirements |= choiceNodeIsEmptyAndChoiceGroupHasNonEmptyNode;
            return removeDueToRequirements;
        }

        private static bool AllNodesAreEmptyAndNodeIsNotFirstChoiceOption(MefValueNode node, bool hasNonEmptyCases)
        {
            // This element is exempt from the not-first-option rule, so an empty group can never
            // drop it through that rule alone.
            if ( node.ElementInfo.FullName == "ReturnState/ReturnDataState/SeparateEntityFiler" )
            {
                return false;
            }
            // Example: a required choice whose cases 1 and 2 are both present and empty keeps case
            // 1 and removes case 2.
            return !hasNonEmptyCases && node.ElementInfo.IsChoiceElement && node.ValueIsEmpty && node.ElementInfo.ChoiceCaseId > 1;
        }

        private static bool NodeIsEmptyAndChoiceHasNonEmptyNode( MefValueNode node, bool hasNonEmptyCases, bool grandChildrenAreEmpty )
        {
            // The non-short-circuit & evaluates every operand but gives the same result as &&.
            return !HasValueOrChildrenHaveValue(node) & grandChildrenAreEmpty & hasNonEmptyCases;
        }

        private static bool HasValueOrChildrenHaveValue( MefValueNode node )
        {
            // For these two Form4BL elements, a node whose own value and children are empty counts
            // as having a value only if a child has children that must exist. Any other state
            // counts as having a value.
            if ( node.ElementInfo.FullName == "ReturnState/ReturnDataState/Form4BL/SeparateEntity" ||
                 node.ElementInfo.FullName == "ReturnState/ReturnDataState/Form4BL/Combined" )
            {
                if ( NodeValueIsEmpty(node) && node.ChildrenAreEmpty )
                {
                    return node.Children.Any( child => child.HasChildrenThatMustExist );
                }

                return true;
            }

            // For these SD100 elements, only a direct child that must exist counts; the values
            // themselves are ignored.
            if ( node.ElementInfo.FullName == "ReturnState/ReturnDataState/FormSD100/FormDetail/SchedA" ||
                 node.ElementInfo.FullName == "ReturnState/ReturnDataState/FormSD100/FormDetail/Overpaid" )
            {
                return node.Children.Any( child => child.MustExist );
            }

            // General rule: a non-empty own value or any non-empty child counts as a value.
            return !NodeValueIsEmpty(node) || !node.ChildrenAreEmpty;
        }

        private static bool NodeIsNotRequiredAndEmpty( MefValueNode node, bool grandChildrenAreEmpty )
        {
            return ( !node.IsRequired && NodeValueIsEmpty(node) && node.ChildrenAreEmpty ) & grandChildrenAreEmpty;
        }

        private static bool ChoiceIsNotRequiredAndNodeEmpty( ChoiceInfo choice, MefValueNode node, bool grandChildrenAreEmpty )
        {
            bool nodeIsEmpty = ( NodeValueIsEmpty(node) && node.ChildrenAreEmpty ) & grandChildrenAreEmpty;
            // For a nested choice, the choice's MinOccurs is ignored and emptiness alone permits
            // removal.
            if ( choice.ParentChoice != null )
            {
                return nodeIsEmpty;
            }

            // A top-level choice counts as optional only when its MinOccurs is 0.
            return choice.MinOccurs == 0 & nodeIsEmpty;
        }

        private static bool NodeValueIsEmpty( MefValueNode node )
        {
            // A node that must exist never counts as empty, which blocks every emptiness-based
            // removal rule for it.
            if ( node.MustExist )
            {
                return false;
            }

            // A null ElementInfo yields false through ??, so such a node falls to the general
            // rule.
            if ( node.ElementInfo?.FullName.Contains("ReturnState/ReturnDataState/processBO/composition/forms/") ?? false )
            {
                return NyClaimedNodeValueIsEmpty(node);
            }

            return node.ValueIsEmpty || NodeValueIsDefaultValue(node);
        }

        private static bool NyClaimedNodeValueIsEmpty( MefValueNode node )
        {
            // Attributes are selected by the text of their last slot segment.
            List<ValueNode> claimedAttributes = node.Children.Where(n => n.IsAttribute && n.Slot.LastSegment.ToString() == "claimed").ToList();
            if ( claimedAttributes.Count == 0 )
            {
                return node.ValueIsEmpty || NodeValueIsDefaultValue(node);
            }

            // If any claimed attribute is missing, blank, "0", "false", 0d or false, the node is
            // empty; otherwise the node counts as non-empty even when its own value is empty.
            foreach ( ValueNode attribute in claimedAttributes )
            {
                object value = attribute.Value;
                if ( value == null )
                {
                    return true;
                }

                if ( string.IsNullOrEmpty(value.ToString().Trim()) )
                {
                    return true;
                }

                // This string test is case-sensitive, so a boxed bool false, which prints "False",
                // is caught by the bool check below rather than here.
                if ( value.ToString().Equals("0") || value.ToString().Equals("false") )
                {
                    return true;
                }

                if ( value is double && value.Equals(0d)) 
                {
                    return true;
                }

                if ( value is bool && value.Equals(false) )
                {
                    return true;
                }
            }

            return false;
        }

        private static bool NodeValueIsDefaultValue( ValueNode node )
        {
            // With the ignore-case comparison, "False", "false" and "0" count as defaults, while a
            // string such as "0.00" does not.
            string v = node.Value.ToString();

            return v.Equals(bool.FalseString, StringComparison.OrdinalIgnoreCase) || v.Equals("0", StringComparison.OrdinalIgnoreCase);
        }
    }
}
