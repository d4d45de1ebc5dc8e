/*
 * Holds a double entry's value in a field that the base Entry reaches through DoubleValue.
 * Calculations get the value wrapped in a CalculationDataValue, clearing resets it to 0.0, and
 * Round can cut it to whole units.
 */
using System;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Represents a double entry item.
    /// </summary>
    internal sealed class DoubleEntry : Entry
    {
        const double _default = 0.0d;

        double _value;

        public DoubleEntry(CalcEngineMediator mediator,
            EntryStaticData staticData, Form owner, int copy)
            : base(mediator, staticData, owner, copy)
        {
        }

        protected override double DoubleValue
        {
            get { return _value; }
            set { _value = value; }
        }

        internal override CalculationDataValue GetCalculationDataValue()
        {
            CalculationDataValue result = CalculationDataValue.CreateEmptyValue();
            result.DoubleValue = this.AsDouble;
            return result;
        }

        public override object GetDefaultValue()
        {
            return _default;
        }

        public override void ClearValue()
        {
            _value = _default;
            base.ClearValue();
        }

        /// <summary>
        /// A classification of Rounded rounds the value to whole units.
        /// </summary>
        internal override void Round()
        {
            // Only entries whose static data asks for rounding are changed; all others keep their
            // fractional part.
            if (StaticData.IsRoundingRequired)
            {
                // Halves go away from zero, so 0.5 gives 1 and -1.5 gives -2, where the default
                // to-even mode would give 0 and -2.
                AsDouble = Math.Round(AsDouble, 0, MidpointRounding.AwayFromZero);
            }
        }
    }
}
