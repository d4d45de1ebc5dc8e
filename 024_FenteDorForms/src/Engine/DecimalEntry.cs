/*
 * Holds a decimal entry's value in a field that the base Entry reaches through DecimalValue.
 * Calculations get the value wrapped in a CalculationDataValue, clearing resets it to zero, and
 * Round can cut it to whole units.
 */
using System;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Represents a decimal entry item.
    /// </summary>
    internal sealed class DecimalEntry : Entry
    {
        const decimal _default = 0m;

        decimal _value;

        public DecimalEntry(CalcEngineMediator mediator,
            EntryStaticData staticData, Form owner, int copy)
            : base(mediator, staticData, owner, copy)
        {
        }

        protected override decimal DecimalValue
        {
            get { return _value; }
            set { _value = value; }
        }

        internal override CalculationDataValue GetCalculationDataValue()
        {
            CalculationDataValue result = CalculationDataValue.CreateEmptyValue();
            result.DecimalValue = this.AsDecimal;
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
                // Rounds to zero places with halves going away from zero, so 2.5m gives 3 and
                // -2.5m gives -3, where Math.Round's default to-even mode would give 2 and -2.
                AsDecimal = Math.Round(AsDecimal, 0, MidpointRounding.AwayFromZero);
            }
        }
    }
}
