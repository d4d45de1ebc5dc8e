/*
 * Handles the Power function. Call requires exactly two arguments and resolves both to doubles
 * through the context. Implementation then returns an enhanced value that pairs the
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
    [FunctionMetadata(1011)]
    public class RuntimeFunctionPower<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            bool gotError = false;

            if( numberOfArguments != 2 )
            {
                context.LogError("wrong number of arguments to function Power");
                // The count error only sets the flag, so the resolution below still runs for any
                // arguments that are present.
                gotError = true;
            }

            double argLeft = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref gotError) : 0;
            double argRight = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref gotError) : 0;
            // A wrong count or a non-numeric argument returns the invalid-value error here, before
            // Implementation is reached.
            if( gotError )
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, argLeft, argRight);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argLeft, double argRight)
        {
            // The error and its message are combined into one EnhancedValue and wrapped as a
            // single TValue for the caller.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("Power not implemented")));
        }
    }
}
