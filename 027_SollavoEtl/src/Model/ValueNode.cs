/*
 * Tree node that ties a slot segment to a data value and an element, with child lists, parent
 * navigation and a path derived from the ancestors. Parents are held only weakly, so a node cannot
 * keep its ancestors alive. The subtree below a node is built through GetChild, which uses the
 * virtual CreateNode, so subclasses choose the type of their children. Removing a child detaches
 * it and clears the cached slots throughout its subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl.Model
{
	public class ValueNode
	{
		private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

         private readonly IList<ValueNode> _children = new List<ValueNode>();
        /// <summary>
        /// Null after RemoveChild; Parent then reads as null, just as it does when the node was
        /// built with a null parent or the parent has been collected.
        /// </summary>
        private WeakReference _parent;

		public ValueNode(ValueNode parent, DataSlotSegment segment)
			: this(parent, segment, ConstDataValue<object>.Default) { }

		protected ValueNode(ValueNode parent, DataSlotSegment segment, IDataValue value)
		{
			_parent = new WeakReference(parent);
			Segment = segment;
			Value = value;
			MustExist = segment.MustExist();
		}

		public DataSlotSegment Segment { get; private set; }
		public IDataElement Element { get; set; }

		public bool MustExist { get; private set; }

		private DataSlot _slot;
		public DataSlot Slot
		{
			get
			{
				// The path is built once and cached; RemoveChild clears the cache for a detached
				// subtree.
				if (_slot != null) return _slot;
				var stack = new Stack<DataSlotSegment>();
				stack.Push(Segment);
				var currentNode = this;
				while (currentNode.Parent != null)
				{
					currentNode = currentNode.Parent;
					stack.Push(currentNode.Segment);
				}
				// Stack enumeration runs from the last push, so the list is root first: for root
				// A, child B and node C, pushes go C, B, A and the slot reads A, B, C.
				_slot = new DataSlot(stack.ToList());
				return _slot;
			}
		}

		public bool IsAttribute { get; set; }

		public virtual bool IsRequired { get; set; }

		public bool HasChildren
		{
			get { return _children.Count > 0; }
		}

		public int ChildCount
		{
			get { return _children.Count; }
		}

		public bool HasGrandChildren
		{
			get
			{
				// Sums every child's own child count, so one grandchild anywhere under a direct
				// child makes this true.
				var gc = _children.Select(c => c.ChildCount).Sum();
				return gc > 0;
			}
		}

		public IEnumerable<ValueNode> Children
		{
			get { return _children; }
		}

		public virtual bool ValueIsEmpty
		{
			get { return DataValue.IsEmpty; }
		}

		public IDataValue DataValue { get; set; }

		public object Value
		{
			get { return DataValue.Value; }
			set
			{
				var dataValue = value as IDataValue;
				// An IDataValue is stored as it is; any other object, null included, is wrapped by
				// CreateNodeValue.
				DataValue = dataValue ?? CreateNodeValue(value);
			}
		}

		public ValueNode Parent
		{
			get
			{
				return _parent == null ? null : (ValueNode)_parent.Target;
			}
		}

		public ValueNode Root
		{
			get
			{
				var current = this;
				while (current.Parent != null)
				{
					current = current.Parent;
				}
				return current;
			}
		}

		public bool HasElementGroup
		{
			get { return Segment.HasElementGroup; }
		}

		public int ElementGroup
		{
			get { return Segment.ElementGroup; }
		}

		public bool HasChildrenThatMustExist
		{
			get { return Children.Any(c => c.MustExist); }
		}

		public virtual void Visit<T>(IValueNodeVisitor<T> visitor) where T : ValueNode
		{
			// Dispatches only this node; descending into children is left to the visitor.
			visitor.Visit((T)this);
		}

		public bool RemoveChild(ValueNode child)
		{
			var visitor = new SlotResetVisitor();
			// The parent link is cut before the reset so the subtree's slots are rebuilt from the
			// detached node as root.
			child._parent = null;
			visitor.Visit(child);
			return _children.Remove(child);
		}

		public void AddChild(ValueNode child)
		{
			var currentParent = child.Parent;
			// A node may be listed under only one parent; a child whose old parent has been
			// collected or detached passes this check.
			if (currentParent != null && currentParent._children.Contains(child)) throw new EtlException("Before calling AddChild() the node being added must be removed from other parents.");
			child._parent = new WeakReference(this);
			_children.Add(child);
		}

		public ValueNode GetChild(DataSlotSegment segment, bool allowMoreChildren = false)
		{
			bool created;
			// The second argument is passed through as createIfNotFound.
			return GetChild(segment, allowMoreChildren, out created);
		}

		public ValueNode GetChild(DataSlotSegment segment, bool createIfNotFound, out bool created)
		{
			created = false;
			// Segments are compared with ==, and with several matches the first child in insertion
			// order wins.
			var result = Children.Where(node => node.Segment == segment).ToList();
			if (result.Count > 0)
				return result[0];

			if (createIfNotFound)
			{
				var node = CreateNode(this, segment);
				_children.Add(node);
				created = true;
				return node;
			}

			return null;
		}

		protected virtual ValueNode CreateNode(ValueNode parent, DataSlotSegment segment)
		{
			return new ValueNode(parent, segment);
		}

		protected virtual IDataValue CreateNodeValue(object value)
		{
			return ConstDataValue.Create(value, false);
		}

		private class SlotResetVisitor: IValueNodeVisitor<ValueNode>
		{
			public string Name
			{
				get { return "SlotResetVisitor"; }
			}

			public void Visit(ValueNode node)
			{
				// Clears the cached path so the next Slot read walks the current ancestors again.
				node._slot = null;
				node.Children.ForEach(n => n.Visit(this));
			}
		}
	}
}
