using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Processing.Visitors
{
    /// <summary>
    /// Collects nodes by binding destination over a whole tree, then gives duplicates under one
    /// parent separate copy numbers.
    /// </summary>
    public class FlatTableTransformVisitor : IValueNodeVisitor<DataSlotMappingNode>
    {
        private readonly IBindingPool _pool;
        private readonly IDictionary<DataSlot, IList<DataSlotMappingNode>> _lookup = new Dictionary<DataSlot, IList<DataSlotMappingNode>>();
        private int _nodeCount;

        public FlatTableTransformVisitor(IBindingPool pool)
        {
            _pool = pool;
        }

        public string Name => GetType().Name;

        public void Visit(DataSlotMappingNode node)
        {
            // Depth counter: it returns to zero only when the visit that started at the root
            // finishes, so the transformation runs once per tree.
            _nodeCount++;
            CacheNode(node);
            node.Children.ForEach(n => n.Visit(this));
            _nodeCount--;
            // Only perform the tranformation after visiting all of the nodes.
            if (_nodeCount == 0)
            {
                RunTransformations();
            }
        }

        private void RunTransformations()
        {
            // Gather all of the incorrect nodes.
            var orphans = 
                from kvp in _lookup where kvp.Value.Count > 1 // a node that appears more than once
                select new {kvp, dict = ConvertToDictionary(kvp.Value)} into a 
                where a.dict.Count > 0 // that has a child node of the same type
                select new {a.kvp.Key, ParentNodeGroups = a.dict};

            // The query is materialized before any remapping, because remapping changes the tree
            // the query reads.
            var orphanList = orphans.ToList();

            // Sort the nodes so we can pick off the first one and add copy numbers
            // to the rest  eg Route 53 => Route 54, Route 55, Route 56...
            foreach (var grp in orphanList)
            {
                foreach(var kvp in grp.ParentNodeGroups) // kvp:K=Parent Slot, V=Node to remap
                {
                    // Order by element order so the earliest mapped node keeps its place; the rest
                    // become copies 2, 3, 4, and so on.
                    var ordered = kvp.Value.OrderBy(n => n.Element.Order);

                    int copy = 1;
                    var first = ordered.First();
                    var parent = first.Parent;
                    // Keep the first one in place, it's id is good
                    var newSegId = first.Slot.LastSegment.Id;
                    // Move all of the other ones
                    var rest = ordered.Skip(1).ToList();
                    // Pre-increment starts the copies at 2, since the first node counts as copy 1.
                    rest.ForEach(n => RemapNode(parent, n, new DataSlotSegment(newSegId, ++copy)));
                }
            }
        }

        // Move the node from the old parent to the new parent.
        private static void RemapNode(ValueNode parent, DataSlotMappingNode oldNode, DataSlotSegment newSegment)
        {
            // First, oldSegment must be a leaf so that we can torch the node.  Just sanity checking.
            if (oldNode.HasChildren)
            {
                // Only leaves are moved; a node with children would lose its subtree when removed.
                throw new EtlException("Attempt to remap non-leaf node.  Should not happen.");
            }
            parent.RemoveChild(oldNode);
            DataSlotMappingNode newNode = (DataSlotMappingNode)parent.GetChild(newSegment, true);
            // The new element takes the new node's slot but keeps the old value and order.
            newNode.Element = new DataElement(newNode.Slot, oldNode.Element.Value, oldNode.Element, oldNode.Element.Order);
            newNode.DataValue = oldNode.DataValue;
            newNode.Occurrence = newSegment.Copy;
            newNode.IsAttribute = oldNode.IsAttribute;
            newNode.IsRequired = oldNode.IsRequired;
        }

        // This method will convert a list to a dictionary containing the list of child nodes that
        // exist i.e. a recursion.
        private static IDictionary<DataSlot, IList<DataSlotMappingNode>> ConvertToDictionary(IEnumerable<DataSlotMappingNode> list)
        {
            var result = new Dictionary<DataSlot, IList<DataSlotMappingNode>>();
           
            foreach (var item in list)
            {
                // Groups the nodes by their parent slot; only nodes that share a parent collide.
                result.GetOrAdd(item.Slot.Parent, new List<DataSlotMappingNode>()).Add(item);
            }
            // Remove the clean entries i.e. single entries or ones that already carry copy numbers.
            var calmNodes = result.Where(kvp => kvp.Value.Count == 1 || kvp.Value.Any(mn => mn.Slot.LastSegment.Copy != 1)).ToList();
            // Removal happens after the scan because a dictionary cannot change while it is being
            // enumerated.
            calmNodes.ForEach(kvp => result.Remove(kvp.Key));
            return result;
        }
        
        // Put the node where it should be go so we can find it after all destinations are known.
        private void CacheNode(DataSlotMappingNode node)
        {
            var bindings = _pool.GetBindings(node.Slot, BindingSelector.Source);
            // One node can be cached under several destinations if several bindings use its slot
            // as their source.
            bindings.ForEach(b => _lookup.GetOrAdd(b.Destination, new List<DataSlotMappingNode>()).Add(node));
        }
    }
}
