/*
 * Holds a date-and-time entry's value in a private field. The base Entry reads and writes that
 * field through the overridden DateTimeValue property, and calculations receive the value wrapped
 * in a CalculationDataValue.
 */
using System;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Represents a DateTime entry item.
    /// </summary>
    internal sealed class DateTimeEntry : Entry
    {
        /// <summary>
        /// DateTime.MinValue is both the default this entry reports and the value ClearValue puts
        /// back into the field.
        /// </summary>
        static readonly DateTime _default = DateTime.MinValue;

        DateTime _value;

        public DateTimeEntry(CalcEngineMediator mediator,
            EntryStaticData staticData, Form owner, int copy)
            : base(mediator, staticData, owner, copy)
        {
        }

        protected override DateTime DateTimeValue
        {
            get { return _value; }
            set { _value = value; }
        }

        internal override CalculationDataValue GetCalculationDataValue()
        {
            CalculationDataValue result = CalculationDataValue.CreateEmptyValue();
            result.DateTimeValue = this.AsDateTime;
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
    }
}
