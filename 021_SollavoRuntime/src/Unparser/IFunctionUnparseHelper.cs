using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Unparser
{
	/// <summary>
	///		In the SM, each function has only one implementation (as lambda).  Functions are identified
	///		by formula function id numbers (FunctionId) and by function name string.  The SM compiler
	///		resolves function name string to FunctionId.  The function id numbers are built-in, visible,
	///		and fixed.  The function implementation lambda is in the function lib,
	///		but must be hidden for encapsulation into
	///		private implementation assembly. Implementations of this interface serve
	///		to describe unparsing aspects of the functions of runtime and of the services it provides.
	///     It replaces hardcoded lookup of function name strings in Unparser.cs:UnparseFunctionCall()
	///     and associated unparsing of operators.
	///     The ID argument name of this interface must not be FunctionId because it is used for both
	///     internal (runtime.GetFunctionId()) and external ids (e.g. PackedFunction.FunctionId).
	/// </summary>
	public interface IFunctionUnparseHelper<FunctionId>
	{
		/// <summary>
		/// The type parameter is deliberately named FunctionId, so the interface can serve both
		/// internal and external id types.
		/// </summary>
		IFunctionUnparseInfo UnparseInfo(FunctionId functionId);
	}
}
