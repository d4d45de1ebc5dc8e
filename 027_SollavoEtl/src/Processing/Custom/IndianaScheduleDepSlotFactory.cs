using System;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// Slot factory for multiple numeric segmented slots.
    /// </summary>
    public class IndianaScheduleDepSlotFactory : CustomSlotFactoryBase
    {
        #region Public Methods and Operators

        /// <summary>
        /// Creates the slot.
        /// </summary>
        /// <param name="destSlot">
        /// The destination slot.
        /// </param>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="sequence">
        /// The sequence.
        /// </param>
        /// <param name="parentFactory">
        /// The parent factory.
        /// </param>
        /// <returns>
        /// The data slot.
        /// </returns>
        public override DataSlot CreateSlot(
            DataSlot destSlot,
            Tuple<Binding, IDataElement> data,
            int sequence,
            ISlotFactory parentFactory = null)
        {
            // The parent factory is used without a null check, so this factory cannot run on its
            // own even though the parameter defaults to null.
            DataSlot returnSlot = parentFactory.CreateSlot(destSlot, data, sequence);

            string destSegmentId = returnSlot.LastSegment.Id;

            int originalElementGroup = data.Item2.Slot.LastSegment.ElementGroup;

            // Child number and SSN rows take the source element group as their own copy; every
            // other field is numbered through the ChildName segment instead.
            if (destSegmentId.Equals("ChildNumber") || destSegmentId.Equals("ChildSSN"))
            {
                returnSlot = ReplaceCopyOnSegment(returnSlot, destSegmentId, originalElementGroup);
            }
            else
            {
                returnSlot = ReplaceCopyOnSegment(returnSlot, "ChildName", originalElementGroup);
            }

            return returnSlot;
        }

        #endregion
    }
}
