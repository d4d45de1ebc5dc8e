/*
 * Converts a value to bool by visiting it through the proxy with nullable results, where null
 * means the value cannot be converted. Errors, lambdas and unresolved references give null.
 * Reflected references are unwrapped, and their inner value is converted.
 */
using System.Diagnostics.Contracts;

using Sollavo.Core.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
    public partial class RuntimeValueConverterBool<TValue>
        : ValueConverterBool<TValue, IRuntimeValueProxy<TValue>>
        , IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, bool?>
        where TValue : class
    {
        /// <summary>
        /// gotError is only ever set to true and never cleared. A caller can therefore share one
        /// flag, starting at false, across several conversions and check it once at the end.
        /// </summary>
        public override bool ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
        {
            bool? ds = context.Accept(context, value, this);
            if (ds != null) { return (bool)ds; }

            gotError = true;
            return default(bool);
        }

        public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out bool result)
        {
            bool? ds = context.Accept(context, value, this);
            if (ds != null)
            {
                result = (bool)ds;
                return true;
            }
            result = default(bool);
            return false;
        }

        public bool? Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
        {
            return null;
        }

        public bool? Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
        {
            return null;
        }

        /// <summary>
        /// Visits the inner value with this same converter, so a reflected reference to true
        /// converts to true.
        /// </summary>
        public bool? VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
        {
            return context.Accept(context, value, this);
        }

        /// <summary>
        /// An unresolved reference is not a boolean.
        /// </summary>
        public bool? Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
        {
            return null;
        }
    }
}
