/*
 * Converts between form master ids and the dotted text used as container item ids. Formatting
 * writes name, year, period and version separated by dots, with a missing period or version
 * written as 0. Parsing splits the text on dots and reads the four parts back in the same order.
 */
using System;
using Sollavo.Core.Storage;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    /// <summary>
    /// Internal helpers for converting types used by the form master contianer controllers
    /// </summary>
    internal static class StorageExtensions
    {
        public static FormMasterId ToFormMasterId(this ContainerKey innerKey)
        {
            return FormMasterId.Parse(innerKey.ItemId.AsString, new StorageFormMasterIdParser());
        }

        public static ContainerKey ToContainerKey(this FormMasterId outerKey, string type)
        {
            return ContainerKey.Create(type, outerKey.ToString(new StorageFormMasterIdFormatter()));
        }
    }

    internal class StorageFormMasterIdFormatter : IFormMasterIdFormatter
    {
        public string Format(FormMasterId id)
        {
            return String.Format("{0}.{1}.{2}.{3}", id.Name, id.Year,
                                id.Period.HasValue ? id.Period.Value.ToString() : "0",
                                id.Version.HasValue ? id.Version.Value.ToString() : "0");
        }
    }

    internal class StorageFormMasterIdParser : IFormMasterIdParser
    {
        public FormMasterId Parse(string s)
        {
            FormMasterId ret = new FormMasterId();
            // Empty parts are dropped, so Tax..1.0.3 still yields four parts. Fewer than four
            // parts throws, and any parts beyond the fourth are ignored.
            string[] elements = s.Split(new[] {"."}, StringSplitOptions.RemoveEmptyEntries);

            if (elements == null || elements.Length < 4) throw new ArgumentException("s");

            ret.Name = elements[0];
            ret.Year = Convert.ToInt32(elements[1]);
            ret.Period = GetValue(elements[2]);
            ret.Version = GetValue(elements[3]);

            return ret;
        }

        private static int? GetValue(string value)
        {
            // Only the word null, in any letter case, gives null. A missing period formatted as 0
            // therefore parses back as 0, not null.
            if (String.IsNullOrEmpty(value) || value.Equals("null", StringComparison.OrdinalIgnoreCase)) return null;
            return Convert.ToInt32(value);
        }
    }
}
