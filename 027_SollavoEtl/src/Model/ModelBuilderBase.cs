/*
 * Merges data elements into one tree keyed by the segments of each element's slot, creating
 * missing nodes on the way down. The root comes from the first added element's first segment, and
 * later elements whose first segment differs from it are dropped without error. Visit hands the
 * root to a visitor and throws if nothing was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Model.Values;

namespace Sollavo.Etl.Model
{
	public abstract class ModelBuilderBase<TNode> where TNode : ValueNode
	{
		private TNode _root;

		protected abstract TNode CreateNode(TNode parent, DataSlotSegment segment);

		public void Add(IDataElement de)
		{
			var rootDataSlotSegment = de.Slot.Segments.First();
			if (_root == null)
			{
				_root = CreateNode(default(TNode), rootDataSlotSegment);
			}
			var currentNode = _root;
			if (currentNode.Segment != rootDataSlotSegment)
				return;

			currentNode.Element = de;
			var segments = de.Slot.Segments.Skip(1);
			// Every node on the path, root included, has its Element overwritten, so a shared node
			// keeps the last element that passed through it.
			currentNode = segments.Aggregate(currentNode, (current, segment) => GetOrCreateChild(current, segment, de));
			if (currentNode == null)
				throw new EtlException("NodeBuilder Exception during segmentwalk.");

			if (currentNode.Value == null && de.Value != null)
				currentNode.Value = new LazyDataValue(() => de.Value);
		}

		public void AddRange(IEnumerable<IDataElement> data)
		{
			data.ForEach(Add);
		}

		public void Visit(IValueNodeVisitor<TNode> visitor)
		{
			if (_root == null) throw new EtlException("Attempt to visit an Etl Node Model without populating the model with data.");

			_root.Visit(visitor);
		}

		/// <summary>
		/// Children are created by the node's own virtual CreateNode, not by this class, so the
		/// cast needs that override to return TNode.
		/// </summary>
		private static TNode GetOrCreateChild(TNode currentNode, DataSlotSegment segment, IDataElement dataElement)
		{
			var c = currentNode.GetChild(segment, true);
			var n = (TNode)c;
			n.Element = dataElement;
			return n;
		}
	};

}
