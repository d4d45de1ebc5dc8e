using System;


namespace Sollavo.Aldeno.Exceptions
{
	/// <summary>
	/// Exception class for DB-related errors.
	/// </summary>
	public class AldenoDbException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the AldenoDbException class
		/// </summary>
		/// <param name="errorMessage">Exception message</param>
		/// <param name="innerEx">Inner exception</param>
		public AldenoDbException(string errorMessage, Exception innerEx)
			: base(errorMessage, innerEx)
		{
		}
	}
}
