/*
 * Describes one schema attribute: its use and any default or fixed value, added to the name and
 * type fields of SchemaInfoBase.
 */
using System.Diagnostics;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    [DebuggerDisplay("Attribute(Name:{Name})")]
    public class AttributeInfo : SchemaInfoBase
    {
        public ValueUse Use { get; set; }

        public string DefaultValue { get; set; }

        public string FixedValue { get; set; }
    }
}
