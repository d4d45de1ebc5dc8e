/*
 * Enumerates parser syntax tree node kinds and cell, range and name reference kinds, each local or
 * explicit.
 */
namespace Sollavo.Runtime.Parser
{
	public enum AstNodeType
	{
		Constant,
		Reference,
		Function,
		List
	}

	public enum AstReferenceType
	{
		LocalCell,
		ExplicitCell,
		LocalRange,
		ExplicitRange,
		LocalName,
		ExplicitName
	}
}
