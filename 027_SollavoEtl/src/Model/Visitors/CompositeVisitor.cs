/*
 * Runs several visitors over the same node in order, timing each one under its Name and reporting
 * the time to the log.
 */
using System.Collections.Generic;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Etl.Model.Visitors
{
	public class CompositeVisitor<TNode> : IValueNodeVisitor<TNode> where TNode : ValueNode
	{
		private readonly IEnumerable<IValueNodeVisitor<TNode>> _visitors;
		private readonly ILog _log = LogFactory.GetCurrentClassLogger();


		public CompositeVisitor(params IValueNodeVisitor<TNode>[] visitors)
		{
			_visitors = visitors;
		}

		public string Name
		{
			get { return "CompositeProcessing"; }
		}

		public void Visit(TNode node)
		{
			// Only the given node is passed on; each visitor descends into children itself.
			_visitors.ForEach(nv => { using (Measure.TimeAndReport(_log, nv.Name)) nv.Visit(node); });
		}
	}
}
