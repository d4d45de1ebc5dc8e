namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    /// <summary>
    /// Specifies the use of a value, if one was input for the attribute.
    /// </summary>
    public enum ValueUse
    {
        /// <summary>
        /// Unspecified <see cref="ValueUse"/>
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that the value is optional
        /// </summary>
        Optional,

        /// <summary>
        /// Specifies that a value is not allowed
        /// </summary>
        Prohibited,

        /// <summary>
        /// Specifies that the value is required.
        /// </summary>
        Required
    }
}
