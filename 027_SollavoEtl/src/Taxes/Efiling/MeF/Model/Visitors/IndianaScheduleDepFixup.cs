using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using System.Data;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
	/// <summary>
	/// Only the first SchINDEP node is handled; any later ones keep their output order.
	/// </summary>
	public class IndianaScheduleDepFixup : IValueNodeVisitor<MefValueNode>
	{
		static readonly DataSlot Lookup = DataSlot.Parse ("ReturnState/ReturnDataState/SchINDEP");

		public string Name {
			get {
				return "IndianaScheduleDepFixup";
			}
		}

		public void Visit (MefValueNode node)
		{
			var nodes = ValueNodeResolver.Resolve<MefValueNode> (node, Lookup);

			if (!nodes.Any())
				return;

			var first = nodes.First ();
			var span = first.Children.Where(c => !c.IsAttribute).Cast<MefValueNode>().Select(c => c.OutputOrder).DefaultIfEmpty().Max() + 1;

			foreach (MefValueNode child in first.Children.Where(c => !c.IsAttribute))
			{
				var outputOrder = child.OutputOrder;
				var copy = child.Slot.LastSegment.Copy;

				// Offsets output order by the copy number times a span larger than any child order,
				// so each copy's elements stay grouped and keep their relative order.
				child.OutputOrder = copy * span + outputOrder;

			}

		}
	}
}
