/*
 * Base for curried visitors that take arguments already resolved to doubles. Subclasses supply the
 * result, the copying and the handling of each double, while an error argument switches the chain
 * over to a separate runtime error visitor.
 */
using Sollavo.Runtime.Forms.Functions.BaseVisitors;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
    /// <summary>Curried visitor that works on values resolved to doubles.</summary>
    public abstract class CurriedVisitorResolvedDouble<TContext, TValue> : RuntimeValueVisitorResolvedDouble<TContext, TValue, ICurriedVisitor<TContext, TValue>>, ICurriedVisitor<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        public abstract TValue GetResult(TContext context);

        public abstract ICurriedVisitor<TContext, TValue> Duplicate();

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, CalcValueError value)
        {
            // Returns a separate error visitor in place of this one, so the caller carries on with
            // that visitor instead.
            return CurriedVisitor<TContext, TValue>.GetRuntimeErrorVisitor(value);
        }

        public virtual void Init()
        {
        }
    }
}
