/*
 * Walks a mapping tree and collects the nodes that carry an element group, keyed by each
 * destination slot their bindings map to. It rewrites them only after the outermost Visit
 * finishes. First it recalculates the element groups of nodes whose parent slot is a copy numbered
 * 2 or higher. Then, for each destination with two or more nodes, it keeps the node with the
 * lowest element group in place. Every other node is moved under that node's parent with that
 * node's leaf segment id, and its element group becomes its copy.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Processing;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Etl.Processing.Visitors
{
	public class NodeRemappingVisitorForElementGroupNodes : IValueNodeVisitor<DataSlotMappingNode>
	{
		readonly IBindingPool _pool;
		/// <summary>
		/// Recursion depth; it returns to 0 only when the outermost Visit call ends, which is what
		/// triggers the transformations once.
		/// </summary>
		int _nodeCount;

		#region IValueNodeVisitor<DataSlotMappingNode> Members
		private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
		readonly Dictionary<DataSlot, IList<DataSlotMappingNode>> _lookup = new Dictionary<DataSlot, IList<DataSlotMappingNode>>();
		public NodeRemappingVisitorForElementGroupNodes(IBindingPool pool)
		{
			_pool = pool;
		}

		public string Name{get { return GetType().Name; }}
		public void Visit(DataSlotMappingNode node)
		{
			_nodeCount++;
			CacheNode(node);
			node.Children.ForEach(n => n.Visit(this));
			
			_nodeCount--;
			if(_nodeCount == 0)
			{
				RunTransformations();
			}
		}

		private void RunTransformations()
		{
			AdjustElementGroupValues();
			foreach (var elementGroupNode in _lookup)
			{
				// Sorting by element group decides which node stays in place: the lowest one.
				List<DataSlotMappingNode> sortedElementGroupNodes = elementGroupNode.Value.OrderBy(n => n.ElementGroup).ToList();
				if (sortedElementGroupNodes.Count >= 2)
				{
					var first = sortedElementGroupNodes.First();
					ValueNode rootParent = first.Parent;
					string newSegId = first.Slot.LastSegment.Id;
					var remainder = sortedElementGroupNodes.Skip(1).ToList();
					remainder.ForEach(n => RemapNode(rootParent, n, CreateNewLeafSegment(n, newSegId)));
				}
			}
		}

		private void AdjustElementGroupValues()
		{
			// Index built from every binding: source parent slot, then destination slot, then the
			// list of source slots. A list's count is how many sibling sources under one parent
			// feed the same destination.
			var bindingDictionary = new Dictionary<DataSlot, Dictionary<DataSlot, List<DataSlot>>>();
			foreach (var b in _pool.Items)
			{
				var srcSlot = b.Source;
				var srcParent = srcSlot.Parent;
				var srcContainer = bindingDictionary.GetOrAdd(srcParent, () => new Dictionary<DataSlot, List<DataSlot>>());
				var destinationList = srcContainer.GetOrAdd(b.Destination, () => new List<DataSlot>());
				destinationList.Add(srcSlot);
			}
		    var adjustedNodes = new HashSet<DataSlotMappingNode>();
		    foreach (var b in _lookup)
		    {
		        DataSlot destinationSlot = b.Key;
		        foreach (var dataSlotMappingNode in b.Value)
		        {
		            // A node bound to several destinations is adjusted only once.
		            if (!adjustedNodes.Add(dataSlotMappingNode))
		                continue;
		            DataSlot nodeFullSlot = dataSlotMappingNode.Slot;
		            DataSlot nodeParentSlot = nodeFullSlot.Parent;
                    int nodeParentCopy = nodeParentSlot.LastSegment.Copy;
		            if (nodeParentCopy >= 2)
		                // element group can only be reapplied to its parent when parent is a copied slot
		            {
		                var lastSegment = nodeFullSlot.LastSegment;
		                var egToRecalculate = lastSegment.ElementGroup;
                        // Binding source parents are plain slots, so the node's instance parent is
                        // converted to its non-instance form before the lookup.
                        Result<Dictionary<DataSlot, List<DataSlot>>> resDic = bindingDictionary.TryFind(nodeParentSlot.ToNonInstanceSlot());
		                if (resDic.IsSuccess)
		                {
		                    Result<List<DataSlot>> resListInner = resDic.Value.TryFind(destinationSlot);
		                    if (resListInner.IsSuccess)
		                    {
		                        var count = resListInner.Value.Count;

		                        // Example: element group 6, parent copy 3 and count 2 give 6/3 =
		                        // 2, then 2 + 2*2 = 6; element group 4, parent copy 2 and count 3
		                        // give 2 + 3 = 5. The division is integer division.
		                        var first = egToRecalculate/nodeParentCopy; //simple division

		                        var nextCalculatedEg = first + (count*(nodeParentCopy - 1));

                                lastSegment.ElementGroup = nextCalculatedEg;
		                    }
		                }
		            }
		            
		        }
		    }
		}

		/// <summary>
		/// The old element group becomes the copy number of the new leaf segment, and its metadata
		/// is carried over.
		/// </summary>
		private static DataSlotSegment CreateNewLeafSegment(DataSlotMappingNode node, string newSegId)
		{
			DataSlotSegment oldSegment = node.Slot.LastSegment;
			return new DataSlotSegment(newSegId, oldSegment.ElementGroup, oldSegment.Metadata);
		}

		private static void RemapNode(ValueNode newParent, DataSlotMappingNode oldNode, DataSlotSegment newSegment)
		{
			// Only leaves may move, since a remapped node's children would be lost.
			if(oldNode.HasChildren)
			{
				throw new EtlException("Attempt to remap non-leaf node.  Should not happen.");
			}
			var oldParent = oldNode.Parent;
			oldParent.RemoveChild(oldNode);
			// The node for the new segment is fetched from the new parent, and it receives the old
			// node's element, value and flags. Its occurrence is set to the segment's copy, which
			// is the old element group.
			var rootNode = (DataSlotMappingNode)newParent.GetChild(newSegment, true);
			DataElement newElement = new DataElement(rootNode.Slot, oldNode.Element.Value, oldNode.Element, newSegment.Copy);
			rootNode.Element = newElement;
			rootNode.DataValue = oldNode.DataValue;
			rootNode.Occurrence = newSegment.ElementGroup;
			rootNode.IsAttribute = oldNode.IsAttribute;
			rootNode.IsRequired = oldNode.IsRequired;

			// An emptied old parent is pruned from its own parent, but only that one level is
			// removed.
			if (oldParent.ChildCount == 0)
			{
				var oldRoot = oldParent.Parent;
				oldRoot.RemoveChild(oldParent);
			}

		}



		private void CacheNode(DataSlotMappingNode node)
		{
			// Nodes without an element group are ignored. A node matched by several bindings is
			// added under each of their destinations.
			if (!node.HasElementGroup) return;

			var srcMatches = _pool.GetBindings(node.Slot, BindingSelector.Source);
			srcMatches.ForEach(b => _lookup.GetOrAdd(b.Destination, new List<DataSlotMappingNode>()).Add(node));
		}


		#endregion
	}
}
