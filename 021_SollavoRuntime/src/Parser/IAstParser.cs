namespace Sollavo.Runtime.Parser
{
	/// <summary>
	/// Turns formula text into its syntax tree.
	/// </summary>
	public interface IAstParser
	{
		IAstNode Parse(string formula);
	}
}
