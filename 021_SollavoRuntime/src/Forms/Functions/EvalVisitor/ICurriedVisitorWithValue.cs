using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
	/// <summary>
	/// A curried stage that receives the value gathered by the stage before it.
	/// </summary>
	public interface ICurriedVisitorWithValue<in TContext, TValue, T> : ICurriedVisitor<TContext, TValue>
		where TContext : IRuntimeValueContext<TValue>
		where TValue : class
	{
		T Value { get; set; }
	}
}
