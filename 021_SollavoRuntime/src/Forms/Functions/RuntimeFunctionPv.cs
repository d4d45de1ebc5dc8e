/*
 * Exposes PV. Call checks that three to five arguments arrived and passes the count and
 * unconverted list to Implementation. Implementation returns an error value pairing
 * RuntimeErrorNotImplemented with a message naming PV.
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

    [FunctionMetadata(56)]
    public class RuntimeFunctionPv<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The range is inclusive. For example, 3, 4 and 5 arguments pass, while 2 or 6 log the
            // error and return the invalid-value error.
            if (numberOfArguments < 3 || numberOfArguments > 5)
            {
                context.LogError("wrong number of arguments to function PV");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // The message text is wrapped with the error code so callers see why the error was
            // returned.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("PV not implemented")));
        }
    }
}
