/*
 * Optional entered and calculated raw values for a cell value slot change.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    using Core;
    using Core.Values;


    public interface IValueSlotDelta
    {
        IOptional<RawValue> EnteredValue { get; set; }

        IOptional<RawValue> CalculatedValue { get; set; }
    }
}
