/*
 * Renders a form master id as readable name-value pairs through one shared instance, e.g.
 * Name=Tax,Year=1,Period=null,Version=3, writing the word null when period or version has no
 * value.
 */
using System;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Masters
{
    public class FormMasterIdFormatterDefault : IFormMasterIdFormatter
    {
        public static readonly IFormMasterIdFormatter Default = new FormMasterIdFormatterDefault();

        public string Format(FormMasterId id)
        {
            return String.Format("Name={0},Year={1},Period={2},Version={3}", id.Name, id.Year,
                                id.Period.HasValue ? id.Period.Value.ToString() : "null",
                                id.Version.HasValue ? id.Version.Value.ToString() : "null");
        }
    }
}
