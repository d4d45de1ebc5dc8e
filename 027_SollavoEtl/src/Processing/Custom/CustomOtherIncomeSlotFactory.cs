using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// The custom other income slot factory.
    /// </summary>
    public class CustomOtherIncomeSlotFactory : OneCardinalitySlotFactory
    {
        #region Fields

        /// <summary>
        /// The values that are written as a literal code.
        /// </summary>
        private readonly List<string> _values = new List<string>
                                                    {
                                                        "MSA", 
                                                        "LTC", 
                                                        "MEDMSA", 
                                                        "HSA", 
                                                        "FORM 8814", 
                                                        "GAMBLING WINNINGS", 
                                                        "FORM 2555", 
                                                        "FORM 2555-EZ", 
                                                        "LOSS ON EXCESS DEFER DIST"
                                                    };

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create slot.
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
        /// <param name="parentFactory">The parent factory.</param>
        /// <returns>
        /// The data slot.
        /// </returns>
        public override DataSlot CreateSlot(
            DataSlot destSlot,
            Tuple<Binding, IDataElement> data,
            int sequence,
            ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException(
                    @"parentFactory",
                    @"The CustomOtherIncomeSlotFactory requires a parent slot factory to use by default");
            }

            DataSlot returnSlot = parentFactory.CreateSlot(destSlot, data, sequence);

            // The value is compared case-insensitively, so "hsa" also counts as a literal code.
            if (_values.Contains(data.Item2.Value.ToString(), StringComparer.OrdinalIgnoreCase))
            {
                // A listed value renames the text segment to the literal-code segment and gives it
                // the source element's own copy.
                returnSlot = ReplaceTextOnSegmentId(
                    returnSlot, 
                    data.Item2.Slot.LastSegment.Copy, 
                    "OtherIncomeCodeTxt", 
                    "OtherIncomeLitCd");
            }

            return returnSlot;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The replace text on segment id.
        /// </summary>
        /// <param name="originalSlot">
        /// The original slot.
        /// </param>
        /// <param name="copy">
        /// The copy.
        /// </param>
        /// <param name="segmentId">
        /// The segment id.
        /// </param>
        /// <param name="updatedSegmentId">
        /// The updated segment id.
        /// </param>
        /// <returns>
        /// The data slot.
        /// </returns>
        private static DataSlot ReplaceTextOnSegmentId(
            DataSlot originalSlot,
            int copy,
            string segmentId,
            string updatedSegmentId)
        {
            var segments = new List<DataSlotSegment>();

            foreach (DataSlotSegment segment in originalSlot.Segments)
            {
                DataSlotSegment refSegment = segment;

                if (segment.Id.Equals(segmentId))
                {
                    // The new segment takes over the metadata only when there is any, and it takes
                    // the given copy, not the original's.
                    refSegment = new DataSlotSegment(updatedSegmentId, copy, segment.HasMetadata ? segment.Metadata : null);
                }

                segments.Add(refSegment);
            }

            // A new slot is built, and the segments are kept in the same order as the input.
            return new DataSlot(segments);
        }

        #endregion
    }
}
