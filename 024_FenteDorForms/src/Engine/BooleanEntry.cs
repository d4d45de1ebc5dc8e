using System;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Represents a bool entry item.
    /// </summary>
    internal sealed class BooleanEntry : Entry
    {
        /// <summary>
        /// This value is what GetDefaultValue reports and what ClearValue resets to.
        /// </summary>
        const bool _default = false;

        bool _value;

        public BooleanEntry(CalcEngineMediator mediator,
            EntryStaticData staticData, Form owner, int copy)
            : base(mediator, staticData, owner, copy)
        {
        }

        protected override bool BooleanValue
        {
            get { return _value; }
            set { _value = value; }
        }

        internal override CalculationDataValue GetCalculationDataValue()
        {
            CalculationDataValue result = CalculationDataValue.CreateEmptyValue();
            // Setting BoolValue also sets ValueType to Boolean, replacing the Empty type.
            result.BoolValue = this.AsBoolean;
            return result;
        }

        public override object GetDefaultValue()
        {
            return _default;
        }

        public override void ClearValue()
        {
            // The field is reset before base.ClearValue runs.
            _value = _default;
            base.ClearValue();
        }
    }
}
