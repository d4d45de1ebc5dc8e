using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
	public class MASchemaLocationAttributeFixupVisitor : IValueNodeVisitor<MefValueNode>
	{
		static readonly DataSlot Form355Lookup = DataSlot.Parse("Return/ReturnData/MADORForm355");
		static readonly DataSlot Form355SLookup = DataSlot.Parse("Return/ReturnData/MADORForm355S");
		static readonly DataSlot Form3Lookup = DataSlot.Parse("Return/ReturnData/MADORForm3");
		static readonly DataSlot FormM_8736Lookup = DataSlot.Parse("Return/ReturnData/MADORFormM-8736");
		static readonly DataSlot Form355_7004Lookup = DataSlot.Parse("Return/ReturnData/MADOR355Form-7004");
		static readonly DataSlot Form2Lookup = DataSlot.Parse("Return/ReturnData/MADORForm2");

		public string Name { get { return "MASchemaLocationAttributeFixupVisitor"; } }

		public void Visit(MefValueNode node)
		{
			// The list order sets priority: once a slot matches, the later slots are not resolved.
			var lookups = new List<DataSlot>() { Form355Lookup, Form355SLookup, Form3Lookup, FormM_8736Lookup, Form355_7004Lookup, Form2Lookup };
			IEnumerable <MefValueNode> nodes = null;
            foreach (var lookup in lookups)
			{
				nodes = ValueNodeResolver.Resolve<MefValueNode>(node, lookup);
				if (nodes.Any())
					break;
            }

			// This check only handles an empty lookup list. If no slot matches, nodes holds the
			// last slot's empty result, which the next check handles.
			if (nodes == null)
				return;

			if (!nodes.Any())
				return;

			var first = nodes.First();
            var ns = first.NodeInfo.SourceUri;
			// An empty source URI is left unchanged, so the location string then ends with the
			// separating space.
			if (ns.Length > 0)
				ns = ns.Replace("zip://mabusiness.mefsf/", "http://www.dor.state.ma.us/efile/mador/");

			var schemaLocation = first.NodeInfo.Root.DefaultNamespace.Namespace + " " + ns;
			// The replacement removes every "Data" occurrence in the namespace and in the path
			// alike.
			if (schemaLocation.Contains("Data"))
				schemaLocation = schemaLocation.Replace("Data", "");

			var DORNamespace = new NamespaceInfo("http://www.w3.org/2001/XMLSchema-instance", false)
			{
				Prefix = "xsi"
			};

			first.NodeInfo.Root.Add(DORNamespace);

			// The attribute goes on the value tree's root, not on the matched form node.
			var DORNamespaceValue = first.Root;

			var attInfo = new AttributeInfo()
			{
				Root = first.NodeInfo.Root,
				FullName = "http://www.w3.org/2001/XMLSchema-instance:schemaLocation",
				FixedValue = schemaLocation,
				Namespace = "http://www.w3.org/2001/XMLSchema-instance",
				IsQualified = true
			};

			var newAttrib = (MefValueNode) DORNamespaceValue.GetChild(new DataSlotSegment("schemaLocation", 1), true);
			newAttrib.NodeInfo = attInfo;
			// The same string is stored as the attribute info's FixedValue and as the node's
			// value.
			newAttrib.Value = schemaLocation;
			newAttrib.IsAttribute = true;

		}
	}
}
