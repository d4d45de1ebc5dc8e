/*
 * Finds every node under a starting node whose segment ids follow a slot's segments level by
 * level, comparing ids only, so siblings sharing an id all match. The generic instance holds its
 * queue and results, and the static helper makes a fresh one per call.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Model
{
	public class ValueNodeResolver<TNode> where TNode : ValueNode
	{
		private readonly IList<TNode> _results = new List<TNode>();

		/// <summary>
		/// For start A and slot A/B/C: A is checked against the start, B filters its children, C
		/// filters theirs and, with the queue empty, the matches are returned. A differing first id
		/// gives an empty result; a single-segment slot returns the start node.
		/// </summary>
		public IEnumerable<TNode> Resolve(TNode startingNode, DataSlot slot)
		{
			var segments = slot.Segments;
			segments.ForEach(_segments.Enqueue);
			var startingSegment = _segments.Dequeue();
			if (startingSegment.Id != startingNode.Segment.Id)
				return _results;
			if (_segments.Count == 0)
			{
				_results.Add(startingNode);
				return _results;
			}
			Resolve(startingNode.Children.Cast<TNode>(), _segments.Dequeue());
			return _results;
		}

		private readonly System.Collections.Generic.Queue<DataSlotSegment> _segments = new System.Collections.Generic.Queue<DataSlotSegment>();
		private void Resolve(IEnumerable<TNode> node, DataSlotSegment segment)
		{
			var nodes = node.Where(n => n.Segment.Id.Equals(segment.Id)).ToList();
			if (_segments.Count == 0)
			{
				if (nodes.Count > 0)
					_results.AddRange(nodes);
				return;
			}

			var nextSegment = _segments.Dequeue();
			var children = nodes.SelectMany(n => n.Children);
			// A path that runs out of children before the segments do yields no results.
			if (!children.Any()) return;
			Resolve(children.Cast<TNode>(), nextSegment);
		}
	}

	public static class ValueNodeResolver
	{
		public static IEnumerable<TNode> Resolve<TNode>(TNode startingNode, DataSlot slot) where TNode : ValueNode
		{
			var resolver = new ValueNodeResolver<TNode>();
			return resolver.Resolve(startingNode, slot);
		}
	}
}
