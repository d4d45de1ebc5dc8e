/*
 * Lets any static formula be folded to one result by a stack-based visitor, using a fresh stack
 * for each call.
 */
using Sollavo.Runtime.Formulas.Static.Implementation;

namespace Sollavo.Runtime.Formulas.Static
{
  public static class FormulaExtensions
  {
    public static TResult Accept<TValue,TResult>(this IFormula<TValue> formula, IStackBasedFormulaVisitor<TValue, TResult> visitor)
    {
      return StackBasedFormulaVisitor<TValue, TResult>.Visit(formula, visitor);
    }
  }
}
