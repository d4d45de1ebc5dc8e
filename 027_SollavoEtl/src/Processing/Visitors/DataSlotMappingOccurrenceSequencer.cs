/*
 * Numbers the children of each node from 1 within each group that shares a segment id, ordered by
 * segment copy and then by element group, and repeats this down the tree. Example: children X copy
 * 2, X copy 1 and Y copy 1 get occurrences 2, 1 and 1.
 */
using System.Linq;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Model;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl.Processing.Visitors
{
	public class DataSlotMappingOccurrenceSequencer : IValueNodeVisitor<DataSlotMappingNode>
	{
		#region IValueNodeVisitor<DataSlotMappingNode> Members

		public string Name { get { return "DataSlotMappingOccurrenceSequencer"; } }
		public void Visit(DataSlotMappingNode node)
		{
			var children = from c in node.Children
					group c by c.Segment.Id into segmentGroups
					select segmentGroups
					;
			foreach (var segmentGroup in children)
			{
				int occurrence = 0;
                foreach (var cnode in segmentGroup.Cast<DataSlotMappingNode>().OrderBy(n => n.Segment.Copy).ThenBy(n => n.ElementGroup))
				{
					cnode.Occurrence = ++occurrence;
				}
			}
			node.Children.ForEach(child => child.Visit(this));
		}



		#endregion
	}
}
