/*
 * Computes logical OR over 1 to 30 arguments. Call checks the count. Implementation reads each
 * argument as a boolean in order and stops at the first true or the first error.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(37)]
    public class RuntimeFunctionOr<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            if( numberOfArguments < 1 || numberOfArguments > 30 )
            {
                context.LogError("wrong number of arguments to function OR");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            bool gotError = false;
            for (int i = 0; i < numberOfArguments; i++)
            {
                // ExtractArgument reads argument i as a boolean and sets the flag if it cannot.
                bool argument = context.ExtractArgument(numberOfArguments, arguments, i, ref gotError, false);
                if( gotError )
                {
                    return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                }

                // Evaluation short-circuits: arguments after the first true are never read. So
                // (false, true, error) gives true, while (error, true) gives the invalid-value
                // error.
                if (argument)
                {
                    return context.CreateValue(true);
                }
            }

            // Reached only when every argument read as false. If Implementation is called directly
            // with zero arguments, it also returns false.
            return context.CreateValue(false);
        }
    }
}
