/*
 * Converts a value to an AppDefinedValue by visiting it, with this converter as the visitor,
 * through the proxy's Accept. A null visit result means the value holds no app-defined payload.
 * Errors, lambdas and references give null, and a reflected reference is unwrapped by visiting its
 * inner value again.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
    public partial class RuntimeValueConverterAppDefinedValue<TValue>
        : ValueConverterAppDefinedValue<TValue, IRuntimeValueProxy<TValue>>
        , IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, AppDefinedValue<TValue>?>
        where TValue : class
    {
        /// <summary>
        /// On failure, sets gotError to true and returns a default struct. A success leaves
        /// gotError untouched.
        /// </summary>
        public override AppDefinedValue<TValue> ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
        {
            AppDefinedValue<TValue>? appDef = context.Accept(context, value, this);
            if (appDef != null) return (AppDefinedValue<TValue>)appDef;

            gotError = true;
            return default(AppDefinedValue<TValue>);
        }

        /// <summary>
        /// Performs the same visit as ConvertValue but reports failure through the return value
        /// instead of a flag.
        /// </summary>
        public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out AppDefinedValue<TValue> result)
        {
            AppDefinedValue<TValue>? appDef = context.Accept(context, value, this);
            if (appDef != null)
            {
                result = (AppDefinedValue<TValue>)appDef;
                return true;
            }

            result = default(AppDefinedValue<TValue>);
            return false;
        }

        public AppDefinedValue<TValue>? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
        {
            return null;
        }

        public AppDefinedValue<TValue>? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
        {
            return null;
        }

        /// <summary>
        /// Recurses through the proxy, so a chain of reflected references resolves at the first
        /// value that is not reflected.
        /// </summary>
        public AppDefinedValue<TValue>? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
        {
            return context.Accept(context, value, this);
        }

        public AppDefinedValue<TValue>? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
        {
            return null;
        }
    }
}
