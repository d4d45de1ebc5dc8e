/*
 * Defines abstract base classes for curried visitors built on RuntimeValueVisitorResolvedBase.
 * Subclasses supply GetResult and Duplicate. A visited CalcValueError is answered by the error
 * visitor that CurriedVisitor returns for that value, not by this instance.
 * CurriedVisitorResolvedCell adds nothing to the base.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Core;
using Sollavo.Runtime.Forms.Functions.BaseVisitors;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
    public abstract class CurriedVisitorResolvedBase<TContext, TValue> :
        RuntimeValueVisitorResolvedBase<TContext, TValue, ICurriedVisitor<TContext, TValue>>,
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

        /// <summary>
        /// Does nothing by default; subclasses that keep per-call state can override it to reset
        /// that state before the visitor is reused.
        /// </summary>
        public virtual void Init()
        {
        }
    }

    public abstract class CurriedVisitorResolvedCell<TContext, TValue> : CurriedVisitorResolvedBase<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
       
    }
}
