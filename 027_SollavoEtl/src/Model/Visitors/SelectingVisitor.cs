/*
 * Collects nodes matching a predicate into a caller-owned list in depth-first pre-order, starting
 * with the node visited; matches add up over repeated visits.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Etl.Model.Visitors
{
	public class SelectingVisitor<TNode> : IValueNodeVisitor<TNode> where TNode : ValueNode
	{
		private readonly IList<TNode> _nodeList;
		private readonly Func<TNode, bool> _selector;

		public SelectingVisitor(IList<TNode> nodeList, Func<TNode, bool> selector)
		{
			_nodeList = nodeList;
			_selector = selector;
		}

		public string Name { get { return "NodeSelection"; } }

		public void Visit(TNode node)
		{
			if (_selector(node))
				_nodeList.Add(node);

			foreach (var n in node.Children)
				n.Visit(this);
		}
	}
}
