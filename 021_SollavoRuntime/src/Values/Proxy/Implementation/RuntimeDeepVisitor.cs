/*
 * Forwards runtime-only value kinds to an inner runtime visitor that is passed in as the context.
 * Each method calls the same-named method on that visitor with the stored _context and returns a
 * default UnusedType, so only the inner visitor's side effects matter.
 */
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
    public class RuntimeDeepVisitor<TContext, TValue>
        : DeepVisitor<TContext, TValue, IRuntimeValueVisitor<TContext, TValue, System.UnusedType>>
        , IRuntimeValueVisitor<IRuntimeValueVisitor<TContext, TValue, System.UnusedType>, TValue, System.UnusedType>
        where TValue : class
    {
        /// <summary>
        /// The context stored here is the one handed to the inner visitor on every forwarded call.
        /// </summary>
        public RuntimeDeepVisitor(TContext context) : base(context) { }

        public System.UnusedType Visit(IRuntimeValueVisitor<TContext, TValue, System.UnusedType> context, CalcValueError value)
        {
            context.Visit(_context, value);
            return default(System.UnusedType);
        }


        public System.UnusedType Visit(IRuntimeValueVisitor<TContext,TValue,System.UnusedType> context,Sollavo.Runtime.Reference.IReference value)
        {
            context.Visit(_context, value);
            return default(System.UnusedType);
        }

        public System.UnusedType Visit(IRuntimeValueVisitor<TContext, TValue, System.UnusedType> context, RuntimeLambda<TValue> value)
        {
            context.Visit(_context, value);
            return default(System.UnusedType);
        }

        /// <summary>
        /// Hands the reflected value to the inner visitor without descending into it here.
        /// </summary>
        public System.UnusedType VisitReflected(IRuntimeValueVisitor<TContext,TValue,System.UnusedType> context,TValue value)
        {
            context.VisitReflected(_context, value);
            return default(System.UnusedType);
        }
    }
}
