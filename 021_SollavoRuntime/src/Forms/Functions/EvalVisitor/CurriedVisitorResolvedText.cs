/*
 * Provides an abstract base for curried visitors that handle resolved text. It routes any error
 * value it visits into the shared runtime error visitor. Subclasses supply GetResult and
 * Duplicate, and may override Init.
 */
using Sollavo.Core.Values.Proxy;

using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Functions.BaseVisitors;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
    public abstract class CurriedVisitorResolvedText<TContext, TValue> : RuntimeValueVisitorResolvedText<TContext, TValue, ICurriedVisitor<TContext, TValue>>, ICurriedVisitor<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        public abstract TValue GetResult(TContext context);
        public abstract ICurriedVisitor<TContext, TValue> Duplicate();
        /// <summary>
        /// A visited CalcValueError replaces this visitor with an error visitor built from that
        /// value, so later visits see the error and not this visitor's own state.
        /// </summary>
        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, CalcValueError value)
        {
            return (CurriedVisitor<TContext, TValue>.GetRuntimeErrorVisitor(value));
        }

        /// <summary>
        /// No-op hook that subclasses may override.
        /// </summary>
        public virtual void Init()
        {
        }
    }
}
