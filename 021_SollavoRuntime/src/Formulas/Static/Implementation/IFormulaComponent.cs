using Sollavo.Runtime.Formulas.Static;

namespace Sollavo.Runtime.Formulas.Static.Implementation
{
	/// <summary>
	///		Components present in an inactive formula.
	/// </summary>
	/// <typeparam name="TValue"></typeparam>
	public interface IFormulaComponent<out TValue>
	{
		/// <summary>
		/// The same visitor is used for whole formulas and for their parts.
		/// </summary>
		void Accept(IFormulaVisitor<TValue> visitor);
	}
}
