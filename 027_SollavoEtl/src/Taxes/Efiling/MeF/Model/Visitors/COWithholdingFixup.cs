/*
 * Moves every element whose segment id starts with "IRS" out of the state return's
 * WithholdingForms entries and puts each one in a WithholdingForms entry of its own. Each new
 * entry is numbered after the last existing entry and holds a WithholdingForm value naming the
 * moved element. Entries left with no children are detached first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using System.IO;
using System.Data;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
	public class COWithholdingFixup : IValueNodeVisitor<MefValueNode>
	{
		static readonly DataSlot Lookup = DataSlot.Parse ("ReturnState/ReturnDataState/WithholdingForms");
		static readonly DataSlot ElementLookup = DataSlot.Parse ("ReturnState/ReturnDataState/WithholdingForms/WithholdingForm").ToNonInstanceSlot ();

		public string Name {
			get {
				return "COWithholdingFixup";
			}
		}

		public void Visit (MefValueNode node)
		{
			// Order matters here: the last resolved entry supplies the parent, the segment id and
			// the starting copy number for the new entries.
			List<MefValueNode> wForms = ValueNodeResolver.Resolve<MefValueNode> (node, Lookup).ToList ();

			if (!wForms.Any ())
				return;

			List<MefValueNode> importedForms = new List<MefValueNode> ();
			List<MefValueNode> emptyNodes = new List<MefValueNode> ();

			foreach (var wf in wForms) {

				var localNode = wf;
				// The matches are copied to a list first, so the removals below do not run while
				// Children is being enumerated.
				var childForms = wf.Children.Cast<MefValueNode> ().Where (c => !c.IsAttribute && c.Segment.Id.StartsWith ("IRS")).ToList ();
				childForms.ForEach (ce => {
					localNode.RemoveChild (ce);
					importedForms.Add (ce);
					if (!localNode.HasChildren)
						emptyNodes.Add (localNode);
				});
			}

			// These are read before empty entries are detached. For example, if the last copy is 2
			// and two elements moved, the new entries get copies 3 and 4.
			var lastForm = wForms.Last ();
			var root = lastForm.Parent;
			var count = lastForm.Segment.Copy;
			var id = lastForm.Segment.Id;

			if (emptyNodes.Any ())
				emptyNodes.ForEach (n => {
					var parent = n.Parent;
					parent.RemoveChild (n);
				});

			// Schema info for WithholdingForms and its WithholdingForm child, assigned to the
			// nodes created below.
			var nodeInfo = node.NodeInfo.Root.GetElement (Lookup.Id);
			var childNI = node.NodeInfo.Root.GetElement (ElementLookup.Id);

			foreach (var f in importedForms) {
				count++;
				var newRoot = (MefValueNode)root.GetChild (new DataSlotSegment (id, count), true);
				newRoot.NodeInfo = nodeInfo;
                
				var newForm = (MefValueNode)newRoot.GetChild (new DataSlotSegment ("WithholdingForm", 1), true);
				// The WithholdingForm value records the segment id of the element moved into this
				// entry.
				newForm.DataValue = ConstDataValue.Create (f.Segment.Id);
				newForm.NodeInfo =  childNI;

				newRoot.AddChild (f);
            }
		}
	}
}
