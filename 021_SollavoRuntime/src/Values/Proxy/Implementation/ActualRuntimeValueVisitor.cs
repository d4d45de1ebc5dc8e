/*
 * Extends the core actual-value visitor with the runtime kinds. Errors, references and lambdas are
 * returned as themselves, and a reflected value is wrapped in a new ReflectedReference. Conversion
 * sends the value back through the proxy's Accept with this visitor, and a null result counts as a
 * failed conversion.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
    public class ActualRuntimeValueVisitor<TValue> : ActualValueVisitor<TValue, IRuntimeValueProxy<TValue>>, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, object> 
        where TValue : class
    {
        public override object ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
        {
            // The proxy serves both as the dispatcher and as the visit context. A null result sets
            // gotError but is still returned to the caller.
            var result = context.Accept(context, value, this);
            if (result == null)
            {
                gotError = true;
            }
            return result;
        }

        public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out object result)
        {
            result = context.Accept(context, value, this);
            return result != null;
        }

        public object Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
        {
            return value;
        }

        public object Visit(IRuntimeValueProxy<TValue> context, IReference value)
        {
            return value;
        }

        public object Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
        {
            return value;
        }

        public object VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
        {
            return new ReflectedReference<TValue>(value);
        }
    }
}
