using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// Form 4562 Schedule A and C repeat with the same element IDs as the main section in pages 2-5 (i.e. NumberOfMilesDrive1)
    /// These slots will normally resolve to the same slot path in this case (/Return/ReturnData/IRS4562[*]){1}/VehicleInformationGrp/NumberOfMilesDrive1
    /// To get around this the additional forms will be mapped to the .../IRS4562{2:3}/... since the form is the only repeating element in the path
    /// </summary>
    public class Custom4562SlotFactory : CustomSlotFactoryBase
    {
        readonly Dictionary<DataSlot, int> _x4562Count = new Dictionary<DataSlot, int>();

        readonly List<Tuple<DataSlot, IDataElement>> _summaryItems = new List<Tuple<DataSlot, IDataElement>>();

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException("parentFactory", "The Custom4562SlotFactory requires a parent slot factory to use by default");
            }

            DataSlot slot = data.Item2.Slot;
            DataSlotSegment[] segments = slot.Segments.ToArray();

            // Only four-segment source paths are handled specially; all others get the parent
            // factory's slot unchanged.
            if (segments.Length != 4)
            {
                return parentFactory.CreateSlot(destSlot, data, sequence);
            }

            if (segments[2].Id.Equals("X4562-1"))
            {
                DataSlot parent = slot.Parent;
                // Each X4562-1 page's copy is recorded per parent so the summary copy can be
                // placed after the highest of them.
                _x4562Count[parent] = parent.LastSegment.Copy;
            }

            DataSlot newOutput = parentFactory.CreateSlot(destSlot, data, sequence);

            if (!segments[2].Id.Equals("X4562"))
            {
                return newOutput;
            }

            // Summary elements are held back until every X4562-1 page has been seen.
            _summaryItems.Add(Tuple.Create(newOutput, data.Item2));
            return null;
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            // The summary copy is placed after the highest X4562-1 page copy; with no X4562-1 page
            // the summary keeps the parent factory's slot.
            int summaryCopy = _x4562Count.Count > 0 ? _x4562Count.Values.Max() + 1 : 0;
            foreach (Tuple<DataSlot, IDataElement> item in _summaryItems)
            {
                DataSlot slot = summaryCopy == 0 ? item.Item1 : ReplaceCopyOnSegment(item.Item1, "IRS4562", summaryCopy);
                builder.Add(new DataElement(slot, item.Item2.Value, item.Item2, item.Item2.Order));
            }

            _summaryItems.Clear();
            _x4562Count.Clear();
        }
    }
}
