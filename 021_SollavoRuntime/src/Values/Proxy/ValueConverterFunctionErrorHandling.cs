namespace Sollavo.Runtime.Values.Proxy
{
	/// <summary>
	///		Determines what the behavior of the converter is when a conversion
	///		produces an error value.
	/// </summary>
	public enum ValueConverterErrorHandling
	{
		/// <summary>
		///		The error produced becomes the fault of the throw statement
		///		thrown by ConvertTo in this case
		/// </summary>
		Fail,

		/// <summary>
		///		The conversion failed, valueOut set to null
		/// </summary>
		ReturnError,

		/// <summary>
		///		The conversion failed, valueOut set to defaultValue
		/// </summary>
		ReturnDefault,

		/// <summary>
		///		The skip argument is set to true, and the value of ConvertTo of a different
		///		type is returned instead
		/// </summary>
		Skip,
	}

	/// <summary>
	/// Sets skip to true when the value should be left out rather than converted.
	/// </summary>
	public delegate TResult ConversionFunctionErrorHandling<out TResult>(out bool skip);
	/// <summary>
	/// Reports a failure through gotError rather than by throwing.
	/// </summary>
	public delegate TResult ConversionFunction<in TValue, out TResult>(TValue value, ref bool gotError);
}
