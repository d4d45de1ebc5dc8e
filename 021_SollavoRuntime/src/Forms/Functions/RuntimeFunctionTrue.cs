/*
 * Handles the TRUE function, which takes no arguments. Call rejects any argument with the
 * invalid-value error. Otherwise it returns the boolean true built by the context.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(34)]
    public class RuntimeFunctionTrue<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            bool gotError = false;

            if( numberOfArguments != 0 )
            {
                context.LogError("wrong number of arguments to function TRUE");
                // Even one argument is rejected, so TRUE(1) gives the invalid-value error, not
                // true.
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            bool result = this.Implementation(context, ref gotError);
            if (gotError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // The context turns the plain bool into a runtime value of type TValue.
            return context.CreateValue(result);
        }

        public bool Implementation(IRuntimeFunctionContext<TValue> context, ref bool gotError)
        {
            return true;
        }
    }
}
