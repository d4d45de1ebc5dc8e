/*
 * Exposes BARCODE to the runtime. Call accepts only between two and eleven arguments and hands the
 * raw argument list to Implementation. Implementation answers with an error value that combines
 * RuntimeErrorNotImplemented with a message text.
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

    [FunctionMetadata(393)]
    public class RuntimeFunctionBarcode<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The bounds are inclusive, so 2 and 11 arguments pass. With 1 or 12 arguments, Call
            // logs the error and returns the invalid-value error without reaching Implementation.
            if (numberOfArguments < 2 || numberOfArguments > 11)
            {
                context.LogError("wrong number of arguments to function BARCODE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // The message is created as a value of its own and wrapped with the error code, so
            // callers receive the error together with a readable text naming BARCODE.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("BARCODE not implemented")));
        }
    }
}
