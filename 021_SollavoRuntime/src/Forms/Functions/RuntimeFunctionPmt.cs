/*
 * Exposes PMT. Call checks that three to five arguments arrived and hands the count and raw list
 * to Implementation. Implementation returns an error value pairing RuntimeErrorNotImplemented with
 * a message naming PMT.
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

    [FunctionMetadata(59)]
    public class RuntimeFunctionPmt<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The bounds are inclusive. For example, 3 and 5 arguments pass, while 2 or 6 log the
            // error and return the invalid-value error before Implementation is called.
            if (numberOfArguments < 3 || numberOfArguments > 5)
            {
                context.LogError("wrong number of arguments to function PMT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // The message is created as a separate value and wrapped with the error code.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("PMT not implemented")));
        }
    }
}
