/*
 * Rewrites date elements that hold a placeholder instead of a date. A DateAcquired or DateSold
 * element valued VA/RI/OUS or IN/HE/RIT moves to a sibling slot with a Various or Inherited suffix
 * and gets the text VARIOUS or INHERITED. Process copies each element, replaced or not, into a new
 * set. When the target's DISABLE.VARIOUS option turns the step off, the input set is returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl.LorviLin.Internal
{
    public class VariousDateProcessor : IDataElementProcessor, IDataElementProcessor<IDataElementProcessorContext>
    {
        private const string OptionName = "DISABLE.VARIOUS";
        private readonly IEtlTarget _target;

        public VariousDateProcessor(IEtlTarget target)
        {
            _target = target;
        }

        private bool IsDisabled
        {
            get
            {
                // With no option the step is enabled, and an option present with a null value
                // disables it. A string disables only if it parses as true. Any other non-bool
                // value leaves the step enabled.
                if (!_target.Options.HasOption(OptionName))
                {
                    return false;
                }

                var option = _target.Options.Item(OptionName);

                if (option.Value == null)
                {
                    return true;
                }

                // there is a bool parse problem where we should read a bool from string but
                // since we do not have control of the option would get a Value loaded from
                // a data node with format string "bool:..." we are going to be lenient and try
                // to parse the data string manually if it was loaded that way.
                var strValue = option.Value as string;

                bool isDisabled;
                if (strValue != null && bool.TryParse(strValue, out isDisabled))
                {
                    return isDisabled;
                }

                if (!(option.Value is bool))
                {
                    return false;
                }

                return option.GetValue<bool>();
            }
        }

        public IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
        {
            if (IsDisabled)
            {
                return data;
            }

            var replaceSet = new DictionaryDataElementSet();

            foreach (var element in data.Elements)
            {
                replaceSet.Add(ProcessForReplacement(element));
            }

            return replaceSet;
        }

        public string Name
        {
            get { return "VariousDateProcessor"; }
        }

        private static IDataElement ProcessForReplacement(IDataElement element)
        {
            // Only the last segment's Id is checked, so matching is on the element name alone, not
            // its path.
            var lastSegment = element.Slot.LastSegment;
            var id = lastSegment.Id;
            if (id.Equals("DateAcquired") || id.Equals("DateSold"))
            {
                if (element.Value.Equals("VA/RI/OUS") || element.Value.Equals("IN/HE/RIT"))
                {
                    // The new slot is the parent's segments plus a renamed last segment. For
                    // example, DateSold holding IN/HE/RIT becomes DateSoldInherited holding
                    // INHERITED, with the original element and its order passed along.
                    var segments = new List<DataSlotSegment>(element.Slot.Parent.Segments);
                    var newSegData = GetNewSegmentData(element, lastSegment);
                    segments.Add(newSegData.Item1);
                    return new DataElement(new DataSlot(segments), newSegData.Item2, element, element.Order);
                }
            }

            return element;
        }

        private static Tuple<DataSlotSegment, string> GetNewSegmentData(IDataElement element,
            DataSlotSegment lastSegment)
        {
            // Any value other than IN/HE/RIT is treated as Various; only the two placeholder
            // values reach this method.
            var type = "Various";
            if (element.Value.Equals("IN/HE/RIT"))
            {
                type = "Inherited";
            }

            var value = type.Equals("Various") ? "VARIOUS" : "INHERITED";

            // The new segment keeps the copy number and any metadata of the replaced segment.
            return Tuple.Create(
                new DataSlotSegment(
                    lastSegment.Id + type,
                    lastSegment.Copy,
                    lastSegment.HasMetadata ? lastSegment.Metadata : null),
                value);
        }
    }
}
