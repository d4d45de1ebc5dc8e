/*
 * Abstract base for curried visitors whose resolved argument is an integer. Concrete visitors
 * supply the result and duplication. Any error value that reaches Visit is answered with the
 * shared error visitor built from that error.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Forms.Functions.BaseVisitors;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
    public abstract class CurriedVisitorResolvedInt<TContext, TValue> : RuntimeValueVisitorResolvedInt<TContext, TValue, ICurriedVisitor<TContext, TValue>>, ICurriedVisitor<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        public abstract TValue GetResult(TContext context);

        public abstract ICurriedVisitor<TContext, TValue> Duplicate();

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, CalcValueError value)
        {
            return CurriedVisitor<TContext, TValue>.GetRuntimeErrorVisitor(value);
        }

        /// <summary>
        /// Does nothing here; subclasses override it to reset per-call state before each
        /// evaluation.
        /// </summary>
        public virtual void Init()
        {
        }
    }
}
