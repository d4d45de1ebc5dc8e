namespace Sollavo.Runtime.Functions
{
	/// <summary>
	///		Identifies function -> constant mapping for a function library.
	/// </summary>
	public interface IFunctionLibrary
	{
    /// <summary>
    /// When throwIfNotFound is false, a missing name does not throw.
    /// </summary>
    FunctionId GetFunctionId(string functionName, bool throwIfNotFound);
		/// <summary>
		/// The reverse mapping of GetFunctionId.
		/// </summary>
		string GetFunctionName(FunctionId id, bool throwIfNotFound);
	}
}
