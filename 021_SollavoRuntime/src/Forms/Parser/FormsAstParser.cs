using Sollavo.Runtime.Forms.Parser.Custom;
using Sollavo.Runtime.Parser;

namespace Sollavo.Runtime.Forms.Parser
{
	/// <summary>
	/// Keep all the parse logic in the runtime assembly away from the parse contexts.
	/// </summary>
	public class FormsAstParser
		: IAstParser
	{
		readonly FormulaParser _parser = new FormulaParser();
		
		/// <summary>
		/// Null, empty or a lone "=" yields null rather than a parse error node, as does any text
		/// FormulaParser rejects.
		/// </summary>
		public IAstNode Parse(string formula)
		{
			if (!string.IsNullOrEmpty(formula) && formula != "=")
			{
				IAstNode astNode;
				if (_parser.Parse(formula, out astNode))
				{
					return astNode;
				}
			}
			return null;
		}
	}
}
