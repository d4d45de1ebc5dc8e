/*
 * Exposes RATE. Call accepts three to six arguments and hands the count and raw list to
 * Implementation. Implementation answers with an error value combining RuntimeErrorNotImplemented
 * with a message naming RATE.
 */
namespace Sollavo.Runtime.Forms.Functions
{
    using CalculationModel;
    using Core.Values;
    using Core.Values.Proxy;
    using Runtime.Functions;
    using Runtime.Functions.Model;
    using Reference;
    using Sollavo.Runtime.Values.Proxy;

    [FunctionMetadata(60)]
    public class RuntimeFunctionRate<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The bounds are inclusive. For example, 3 and 6 arguments pass, while 2 or 7 log the
            // error and return the invalid-value error before Implementation runs.
            if (numberOfArguments < 3 || numberOfArguments > 6)
            {
                context.LogError("wrong number of arguments to function RATE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // The error code and its message are bundled into one enhanced value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("RATE not implemented")));
        }
    }
}
