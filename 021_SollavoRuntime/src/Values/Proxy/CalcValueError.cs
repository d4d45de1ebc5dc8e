namespace Sollavo.Runtime.Values.Proxy
{
	/// <summary>
	/// Standard error flags which may be shows as the value of a cell.  These
	/// may be used to signify specific known or common error conditions.
	/// </summary>
	public enum CalcValueError
	{
		/// <summary>
		/// The specified name did not correspond to a known defined name
		/// </summary>
		InvalidName,

		/// <summary>
		/// The specified reference was not able to be resolved
		/// </summary>
		InvalidReference,

		/// <summary>
		/// The specified value was not accepted (e.g. string conversion to a number error;
		/// matrix operation on a scalar, etc.)
		/// </summary>
		InvalidValue,

		/// <summary>
		/// A conversion was attempted from something to something, but the context yielded
		/// no value.
		/// </summary>
		Null,

		/// <summary>
		/// A division by zero was attempted
		/// </summary>
		DivideByZero,

		/// <summary>
		/// An invalid format for a numeric value was detected
		/// </summary>
		InvalidNumber,

		/// <summary>
		/// A function or operation produced an anomalous outcome.
		/// 
		/// This error is used in cases where a valid result produced is Nan or Infinity; and also
		/// where a Nan or Infinity to be produced as a result of an operation is suppressed.
		/// </summary>
		NaN,

		/// <summary>
		/// The function was called with a visitor with an unimplemented type 'code.'
		/// </summary>
		NotImplemented,

		/// <summary>
		/// The function was called with a string that could not be converted into a formula
		/// </summary>
		ParseError,
	}
}
