using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// The entered value of a cell and the value calculated for it; Value is the entered value
    /// when one is set, else the calculated one.
    /// </summary>
    public interface IValueSlot
    {
        CalcValue EnteredValue { get; }

        CalcValue CalculatedValue { get; set; }

        CalcValue Value { get; set; }
    }

    /// <summary>
    /// The values of one cell.
    /// </summary>
    public interface ICellData : IValueSlot, IMetadataItemProvider
    {
    }

    public class SimpleValueSlot : IValueSlot
    {
        public SimpleValueSlot()
        {
            EnteredValue = CalcValue.Unset;
            CalculatedValue = CalcValue.Unset;
        }

        public CalcValue EnteredValue { get; private set; }

        public CalcValue CalculatedValue { get; set; }

        public CalcValue Value
        {
            get
            {
                if (EnteredValue.IsSet)
                    return EnteredValue;
                return CalculatedValue.IsSet ? CalculatedValue : CalcValue.Empty;
            }
            set { EnteredValue = value; }
        }
    }

    /// <summary>
    /// A calculation failed at run time.
    /// </summary>
    public class CalcRuntimeException : Exception
    {
        public CalcRuntimeException(string message)
            : base(message)
        {
        }
    }
}
