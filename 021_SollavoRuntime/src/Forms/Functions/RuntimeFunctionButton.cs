/*
 * Exposes BUTTON to the runtime. Call checks that between one and nine arguments arrived and
 * passes the untouched list to Implementation. Implementation returns an error value pairing
 * RuntimeErrorNotImplemented with a message naming BUTTON.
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

    [FunctionMetadata(430)]
    public class RuntimeFunctionButton<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The range is inclusive. For example, 9 arguments pass, while 0 or 10 arguments log
            // the error and return the invalid-value error before Implementation runs.
            if (numberOfArguments < 1 || numberOfArguments > 9)
            {
                context.LogError("wrong number of arguments to function BUTTON");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // The enhanced value carries both the error code and a text value, so the error
            // arrives with its message attached.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("BUTTON not implemented")));
        }
    }
}
