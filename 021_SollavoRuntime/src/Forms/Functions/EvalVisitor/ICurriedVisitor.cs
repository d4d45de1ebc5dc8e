/*
 * Defines a runtime value visitor whose visit methods return a visitor of this same interface, so
 * visits can be chained, then read with GetResult.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
	public interface ICurriedVisitor<in TContext, TValue>
		: IRuntimeValueVisitor<TContext, TValue, ICurriedVisitor<TContext, TValue>>
		where TContext : IRuntimeValueContext<TValue>
		where TValue : class
	{
		void Init();
		TValue GetResult(TContext context);
		ICurriedVisitor<TContext, TValue> Duplicate();
	}
}
