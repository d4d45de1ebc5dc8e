/*
 * Gives distinct copy numbers to leaf nodes that feed the same binding destination. During
 * traversal each node that has no element group is recorded under the destination of every binding
 * whose source is its slot. When the outermost Visit returns, each destination with several source
 * nodes is grouped by the parent of those nodes' slots. In every group the first node keeps its
 * place and the rest are moved to new siblings with copies 2, 3 and so on.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Processing.Visitors
{
	public class NodeRemappingVisitorForNonElementGroupNodes : IValueNodeVisitor<DataSlotMappingNode>
	{
		private readonly IBindingPool _pool;
		private readonly IDictionary<DataSlot, IList<DataSlotMappingNode>> _lookup = new Dictionary<DataSlot, IList<DataSlotMappingNode>>();
		private int _nodeCount;
		public NodeRemappingVisitorForNonElementGroupNodes(IBindingPool pool) { _pool = pool; }

		public string Name
		{
			get { return GetType().Name; }
		}

		public void Visit(DataSlotMappingNode node)
		{
			++_nodeCount;
			CacheNode(node);
			node.Children.ForEach(n => n.Visit(this));
			--_nodeCount;
			// The counter tracks visit depth, so transformations run once, after the whole tree
			// has been traversed.
			if (_nodeCount == 0) RunTransformations();
		}

		private void RunTransformations()
		{
			var nodes =
				from kvp in _lookup
				where kvp.Value.Count > 1
				let dict = ConvertToDictionary(kvp.Value)
				where dict.Count > 0
				select new { kvp.Key, ParentNodeGroups = dict };

			// The query is lazy; materialising it fixes the groups from the current slots before
			// remapping changes the tree.
			var list = nodes.ToList();
			foreach (var c in list)
			{
				foreach (var item in c.ParentNodeGroups)
				{
					// Ordering decides which node keeps copy 1: lowest element group, then lowest
					// element order.
					var orderedNodes = item.Value.OrderBy(n => n.ElementGroup).ThenBy(n => n.Element.Order).ToList();
					var firstNode = orderedNodes.First();
					var parentNode = firstNode.Parent;
					var newSegId = firstNode.Slot.LastSegment.Id;
					int copy = 1;
					var remainingNodes = orderedNodes.Skip(1).ToList();
					// The prefix increment starts numbering at 2: three nodes leave the first in
					// place and remap the others to copies 2 and 3 under the first node's last
					// segment id.
					remainingNodes.ForEach(n => RemapNode(parentNode, n, new DataSlotSegment(newSegId, ++copy)));
				}
			}
		}

		private static void RemapNode(ValueNode parent, DataSlotMappingNode oldNode, DataSlotSegment newSegment)
		{
			if (oldNode.HasChildren)
				throw new EtlException("Attempt to remap non-leaf node. Should not happen.");

			// The old node is detached first, then a sibling is got or created under the new
			// segment and takes over its element value, data value, flags and order.
			parent.RemoveChild(oldNode);
			var newNode = (DataSlotMappingNode)parent.GetChild(newSegment, true);
			newNode.Element = new DataElement(newNode.Slot, oldNode.Element.Value, oldNode.Element, oldNode.Element.Order);
			newNode.DataValue = oldNode.DataValue;
			newNode.Occurrence = newSegment.Copy;
			newNode.IsAttribute = oldNode.IsAttribute;
			newNode.IsRequired = oldNode.IsRequired;
		}

		private static IDictionary<DataSlot, IList<DataSlotMappingNode>> ConvertToDictionary(IEnumerable<DataSlotMappingNode> list)
		{
			var result = new Dictionary<DataSlot, IList<DataSlotMappingNode>>();
			foreach (var mappingNode in list)
			{
				result.GetOrAdd(mappingNode.Slot.Parent, new List<DataSlotMappingNode>()).Add(mappingNode);
			}

			// Groups of one need no renaming, and a group in which any node already has a copy
			// other than 1 is left as it is.
			var removals = result.Where(kvp => kvp.Value.Count == 1 || kvp.Value.Any(mn => mn.Slot.LastSegment.Copy != 1)).ToList();
			removals.ForEach(kvp => result.Remove(kvp.Key));
			return result;
		}

		private void CacheNode(DataSlotMappingNode node)
		{
			if (node.HasElementGroup)
				return;
			// Element-group nodes are never recorded, so they are never renamed.
			var bindings = _pool.GetBindings(node.Slot, BindingSelector.Source);
			bindings.ForEach(b => _lookup.GetOrAdd(b.Destination, new List<DataSlotMappingNode>()).Add(node));
		}
		static readonly ILog Log = LogFactory.GetCurrentClassLogger();
	}
}
