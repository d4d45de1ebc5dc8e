/*
 * Exposes NPER. Call checks that three to five arguments arrived and forwards the count and raw
 * list to Implementation. Implementation answers with an error value combining
 * RuntimeErrorNotImplemented and a message naming NPER.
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

    [FunctionMetadata(58)]
    public class RuntimeFunctionNper<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The range is inclusive. For example, 3, 4 or 5 arguments pass, while 2 or 6 log the
            // error and return the invalid-value error.
            if (numberOfArguments < 3 || numberOfArguments > 5)
            {
                context.LogError("wrong number of arguments to function NPER");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // The error code and a text value are wrapped together so the returned error carries
            // its message.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("NPER not implemented")));
        }
    }
}
