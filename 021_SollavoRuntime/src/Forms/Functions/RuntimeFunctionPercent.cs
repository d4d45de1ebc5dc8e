/*
 * Handles the Percent function. Call requires exactly two arguments and resolves both to doubles
 * before it hands them to Implementation. Implementation returns an enhanced value that pairs the
 * not-implemented error with a message text.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(1012)]
    public class RuntimeFunctionPercent<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            bool gotError = false;

            if( numberOfArguments != 2 )
            {
                context.LogError("wrong number of arguments to function Percent");
                gotError = true;
            }

            double argLeft = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref gotError) : 0;
            double argRight = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref gotError) : 0;
            // Conversion runs before Implementation. So a wrong count or a non-numeric argument
            // gives the invalid-value error, not the not-implemented result.
            if( gotError )
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, argLeft, argRight);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argLeft, double argRight)
        {
            // The error and its message text are combined into one EnhancedValue and then wrapped
            // as a single TValue. Callers therefore receive one value that carries both.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("Percent not implemented")));
        }
    }
}
