/*
 * Exposes PPMT. Call accepts four to six arguments and forwards the count and raw list to
 * Implementation. Implementation responds with an error value combining RuntimeErrorNotImplemented
 * with a message naming PPMT.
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

    [FunctionMetadata(168)]
    public class RuntimeFunctionPpmt<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The bounds are inclusive. For example, 4 and 6 arguments pass, while 3 or 7 log the
            // error and return the invalid-value error without calling Implementation.
            if (numberOfArguments < 4 || numberOfArguments > 6)
            {
                context.LogError("wrong number of arguments to function PPMT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // Error code and text value travel together in one enhanced value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("PPMT not implemented")));
        }
    }
}
