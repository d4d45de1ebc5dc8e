using FenteDor.Forms.StaticData;



namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Represents a 32-bit entry item.
    /// </summary>
    internal sealed class Int32Entry : Entry
    {
        #region Member Fields

        /// <summary>
        /// Default value returned when the entry is reset; ClearValue sets the value to this same
        /// zero.
        /// </summary>
        const int _default = 0;

        int _value;

        #endregion // Member fields

        #region Constructor

        public Int32Entry(CalcEngineMediator mediator,
            EntryStaticData staticData, Form owner, int copy)
            : base(mediator, staticData, owner, copy)
        {
        }

        #endregion // Constructor

        #region Property Getters/Setters

        /// <summary>
        /// Get/Sets the integer value of the entry.
        /// </summary>
        protected override int Int32Value
        {
            get { return _value; }
            set { _value = value; }
        }


        #endregion // Property Getters/Setters

        #region Methods

        /// <summary>
        /// Returns a CalculationDataValue instance that represents this 
        /// entry's value as a 32-bit integer.
        /// </summary>
        /// <returns>A CalculationDataValue instance.</returns>
        internal override CalculationDataValue GetCalculationDataValue()
        {
            CalculationDataValue result = CalculationDataValue.CreateEmptyValue();
            result.IntegerValue = this.AsInt32;
            return result;
        }

        public override object GetDefaultValue()
        {
            return _default;
        }

        public override void ClearValue()
        {
            _value = 0;
            // The field is reset first, then base.ClearValue runs its own clearing.
            base.ClearValue();
        }

        #endregion // Methods
    }



}
