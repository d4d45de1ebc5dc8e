/*
 * Holds back date-acquired and date-sold elements until post processing, then writes them sorted,
 * moving text entries to a separate Text slot. CreateSlot gets the destination slot from the
 * parent factory. For date destinations it caches the element, that slot, its original element
 * group and the copy of the source slot's third segment, then returns null; other elements pass
 * straight through. DoPostProcessing writes the cache ordered by that copy and then by element
 * group, and empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    public class WIFSchDFactory : CustomSlotFactoryBase
    {
        #region Fields

        private readonly List<Tuple<int, IDataElement, DataSlot, int>> _dateNodes = new List<Tuple<int, IDataElement, DataSlot, int>>();

        #endregion

        #region Public Methods and Operators

        public override DataSlot CreateSlot(
            DataSlot destSlot, 
            Tuple<Binding, IDataElement> data, 
            int sequence, 
            ISlotFactory parentFactory = null)
        {
            DataSlot slot = parentFactory.CreateSlot(destSlot, data, sequence);
            
            DataSlot etlSlot = data.Item2.Slot;

            DataSlotSegment[] etlSegments = etlSlot.Segments.ToArray();

            // Index 2 requires a source slot of at least three segments.
            DataSlotSegment xmlLevel2Segment = etlSegments[2];
            int copy = xmlLevel2Segment.Copy;

            if (destSlot.Id.Contains("DateAcquired") || destSlot.Id.Contains("DateSold"))
            {
                _dateNodes.Add(new Tuple<int, IDataElement, DataSlot, int>(data.Item2.Slot.LastSegment.OriginalElementGroup, data.Item2, slot, copy));
                return null;
            }

            return slot;
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            foreach (var node in _dateNodes.OrderBy(t => t.Item4).ThenBy(t => t.Item1))
            {
                string value = node.Item2.Value.ToString();

                DataSlot slot = node.Item3;

                // Values with no letter, such as 03/15, keep their slashes and their slot.
                bool containsLetters = value.Any(c => char.IsLetter(c));

                if (containsLetters)
                {
                    //the customer wants us to:
                    // [existing]ValueText is to be used for the custom text
                    //if that custom text is WORTHLSS or INHERIT then customer wants us to 
                    //inject WORTHLESS or INHERITED respectively. they also want us to
                    //remove any "/" found as well
                    value = value.Replace("/", "").ToUpper();

                    if (value == "WORTHLSS")
                    {
                        value = "WORTHLESS";
                    }
                    if (value == "INHERIT")
                    {
                        value = "INHERITED";
                    }

                    // For example, inherit/ becomes INHERITED, and a last segment named DateSold
                    // is renamed DateSoldText.
                    slot = ReplaceNameOnSegment(slot, slot.LastSegment.Id, slot.LastSegment.Id + "Text");
                }

                builder.Add(new DataElement(slot, value, node.Item2, node.Item2.Order));
            }

            _dateNodes.Clear();
        }

        #endregion
    }
}
