/*
 * Reshapes PropertyRealEstAndRoyaltyGroup nodes after a whole-tree walk. While visiting, each
 * group is numbered in pre-order from 1. A group whose only child is Other is kept as an extra
 * group, and any other group is kept as a named group. When the outermost Visit returns, pre-prune
 * mode moves each extra group's Other child into a named group chosen round-robin. Post-prune mode
 * instead removes Other children and whole groups that hold only an empty referenceDocumentId
 * placeholder.
 */
using Sollavo.Etl.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class ScheduleEOtherFixup : IValueNodeVisitor<MefValueNode>
    {
        private readonly bool _postPruneMode;

        /// <summary>
        /// Tracks recursion depth. It returns to zero only when the outermost Visit finishes, which
        /// is what triggers the final step once per walk.
        /// </summary>
        private int _nodeCount;
        /// <summary>
        /// A 1-based encounter number, and the key in both dictionaries. For example, the third
        /// group met gets key 3.
        /// </summary>
        private int _groupCount;

        private readonly IDictionary<int, MefValueNode> _namedGroups = new Dictionary<int, MefValueNode>();
        private readonly IDictionary<int, Tuple<int, MefValueNode>> _extraGroups = new Dictionary<int, Tuple<int, MefValueNode>>();

        public ScheduleEOtherFixup(bool postPruneMode)
        {
            _postPruneMode = postPruneMode;
            _nodeCount = 0;
        }

        public string Name { get => "ScheduleEOtherFixup"; }

        public void Visit(MefValueNode node)
        {
            _nodeCount++;

            if (node.Segment.Id == "PropertyRealEstAndRoyaltyGroup")
            {
                _groupCount++;

                if (node.ChildCount == 1 && node.Children.First().Segment.Id == "Other")
                {
                    _extraGroups.Add(_groupCount, Tuple.Create(_groupCount, node));
                }
                else
                {
                    _namedGroups.Add(_groupCount, node);
                }
            }

            node.Children.ForEach(n => n.Visit(this));

            _nodeCount--;

            if (_nodeCount == 0)
            {
                if (_postPruneMode)
                {
                    CleanForAttached4562();
                }
                else
                {
                    ReparentOtherItems();
                }
            }
        }

        /// <summary>
        /// Other is removed first, so a group left holding only DeprecExpenseOrDepletionAmt then
        /// passes the single-child check. If that child is itself an empty placeholder, the whole
        /// group is removed from its parent.
        /// </summary>
        private void CleanForAttached4562()
        {
            foreach (var k in _namedGroups.Keys)
            {
                var group = _namedGroups[k];

                var other = group.GetChild(DataSlotSegment.Create("Other", 1), false);
                if (other != null)
                {
                    if (HasSingleChild(other, "referenceDocumentId") && other.ValueIsEmpty)
                    {
                        group.RemoveChild(other);
                    }

                    if (HasSingleChild(group, "DeprecExpenseOrDepletionAmt"))
                    {
                        var deprec = group.GetChild(DataSlotSegment.Create("DeprecExpenseOrDepletionAmt", 1), false);
                        if (deprec != null && HasSingleChild(deprec, "referenceDocumentId") && deprec.ValueIsEmpty)
                        {
                            var parent = group.Parent;
                            parent.RemoveChild(group);
                        }
                    }
                }
            }
        }

        private void ReparentOtherItems()
        {
            var count = _namedGroups.Count;
            if (count == 0)
            {
                return;
            }

            // Processing extra groups in encounter order keeps the round-robin placement stable.
            var orderedExtraGroups = _extraGroups.Values.OrderBy(t => t.Item1).ToArray();
            foreach (var t in orderedExtraGroups)
            {
                var groupId = t.Item2;
                var realEstProp = groupId.Children.First();

                // The modulo maps encounter numbers onto 1..count, and 0 wraps to count. With 3
                // named groups, extra group 5 gives 5 % 3 = 2, and group 6 gives 0, so it goes to
                // 3. The lookup uses this number as the key of a named group.
                var placeId = t.Item1 % count;
                if (placeId == 0)
                {
                    placeId = count;
                }

                // The Other child leaves its extra group in every case. It is re-attached only
                // when OtherExpenseAmt has a value, otherwise it is dropped.
                groupId.RemoveChild(realEstProp);

                var otherAmt = realEstProp.GetChild(DataSlotSegment.Create("OtherExpenseAmt", 1), false);

                if (otherAmt != null && !otherAmt.ValueIsEmpty)
                {
                    _namedGroups[placeId].AddChild(realEstProp);
                }
            }
        }

        /// <summary>
        /// The match is on the first instance of the named segment. Any other single child yields
        /// false.
        /// </summary>
        private static bool HasSingleChild(ValueNode node, string name)
        {
            return node.ChildCount == 1 && node.GetChild(DataSlotSegment.Create(name, 1), false) != null;
        }
    }
}
