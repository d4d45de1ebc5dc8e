using Sollavo.Core.UniformId;
using Sollavo.Runtime.Formulas.Static;

namespace Sollavo.Runtime.Unparser
{
	/// <summary>
	/// Makes references appear as models.sfm XML ref declarations (such as model:&lt;gid&gt;) in the
	/// unparsed formula text.
	/// <seealso cref="tool.sfx.unparser.XmlFormulaUnparser"/>
	/// </summary>
	public interface IFormulaUnparser<TValue>
	{
		/// <summary>
		/// References are written relative to context, so the same formula can unparse differently
		/// under another context.
		/// </summary>
		string Unparse(
			INavigableByUniformId context,
			IFormula<TValue> formula
		);
	}
}
