namespace Sollavo.Runtime.Unparser
{
	/// <summary>
	/// Tells where in a function call the text goes: before it, between arguments, or after it.
	/// </summary>
	public enum UnparsedOperatorPosition
	{
		PreFix,
		FirstInFix,
		SubsequentInFix,
		PostFix,
	};

	/// <summary>
	/// Describes the unparsing to be performed based on formula function.
	/// And describes class and properties of this information.
	/// </summary>
	public interface IFunctionUnparseInfo
	{
		/// <summary>
		/// index tells which argument the text is placed after, so infix operators repeat between
		/// arguments.
		/// </summary>
		string UnparsedText(UnparsedOperatorPosition pos, int index, int numArguments);
	}
}
