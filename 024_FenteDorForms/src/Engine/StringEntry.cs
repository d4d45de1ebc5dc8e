/*
 * Holds a text entry's value and cuts it to the static maximum length when it is stored, unless
 * the entry ignores that limit. Both the StringValue setter and ClearValue write the private
 * field. The calculation value is built from AsString.
 */
using System;

namespace FenteDor.Forms.Engine
{
    sealed class StringEntry : Entry
	{
        static private String _default = String.Empty;

        private String _value = String.Empty;

        public StringEntry(CalcEngineMediator mediator, FenteDor.Forms.StaticData.EntryStaticData staticData, Form owner, int copy)
            : base(mediator, staticData, owner, copy)
        { }

        private String GetTrimmedValue(String value)
        {
            if (value == null)
                return String.Empty;

            if (IgnoreMaxLength)
                return value;

            // A MaxLength of 0 means no limit. For example, with MaxLength 5, "abcdefg" is stored
            // as "abcde".
            if (StaticData.MaxLength != 0 && value.Length > StaticData.MaxLength)
                return value.Substring(0, StaticData.MaxLength);
            
            return value;
        }

        protected override bool AreValuesDifferent(CalculationDataValue newValue, CalculationDataValue currentValue)
        {
            bool bDifferent = base.AreValuesDifferent(newValue, currentValue);

            if (!bDifferent)
                return bDifferent;

            // This runs only when the base comparison already found a difference. The new value is
            // compared again after passing through GetTrimmedValue, which here only turns null
            // into an empty string.
            if (IgnoreMaxLength)
                bDifferent = base.AreValuesDifferent(new CalculationDataValue(GetTrimmedValue(newValue.StringValue)), currentValue);

            return bDifferent;
        }

        #region Value Access Methods

        protected override String StringValue
        {
            get { return _value; }
            set
            {
                _value = GetTrimmedValue(value);
            }
        }

        internal override CalculationDataValue GetCalculationDataValue()
        {
            CalculationDataValue dataValue = CalculationDataValue.CreateEmptyValue();
            dataValue.StringValue = AsString;
            return dataValue;
        }

        #endregion Value Access Methods

        public override object GetDefaultValue()
        {
            return _default;
        }

        public override void ClearValue()
        {
            // The value is reset to the shared empty default before the base class clears its own
            // state.
            _value = _default;

            base.ClearValue();
        }
	}
}
