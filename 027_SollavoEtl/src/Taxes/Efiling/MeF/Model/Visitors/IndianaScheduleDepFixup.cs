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


			foreach (MefValueNode child in first.Children.Where(c => !c.IsAttribute))
			{
				var outputOrder = child.OutputOrder;
				var copy = child.Slot.LastSegment.Copy;

				// Multiplies output order by the copy number, so with order 2, copy 1 stays 2 and
				// copy 3 becomes 6.
				child.OutputOrder = outputOrder * copy;

			}

		}
	}
}
