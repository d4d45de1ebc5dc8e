/*
 * Mirrors the resolved-base curried visitor on top of RuntimeValueVisitorResolvedValue: subclasses
 * supply GetResult and Duplicate, a visited CalcValueError is answered by the error visitor from
 * CurriedVisitor rather than by this instance, and Init is an empty reset hook that subclasses may
 * override.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Forms.Functions.BaseVisitors;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
    public abstract class CurriedVisitorResolvedValue<TContext, TValue> :
        RuntimeValueVisitorResolvedValue<TContext, TValue, ICurriedVisitor<TContext, TValue>>,
        ICurriedVisitor<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        

        public abstract TValue GetResult(TContext context);

        public abstract ICurriedVisitor<TContext, TValue> Duplicate();

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, CalcValueError value)
        {
            return CurriedVisitor<TContext, TValue>.GetRuntimeErrorVisitor(value);
        }
        public virtual void Init()
        {
        }
   
    }
}
