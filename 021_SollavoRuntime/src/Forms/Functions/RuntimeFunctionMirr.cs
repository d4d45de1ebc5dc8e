/*
 * Exposes MIRR. Call requires exactly three arguments and passes them unresolved, in order, as
 * cash_flow, finance_rate and reinvest_rate to Implementation. Implementation returns an error
 * value pairing RuntimeErrorNotImplemented with a message.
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

    [FunctionMetadata(61)]
    public class RuntimeFunctionMirr<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // Only a count of exactly three passes. Two or four arguments log the error and return
            // the invalid-value error before any argument is indexed.
            if (numberOfArguments != 3)
            {
                context.LogError("wrong number of arguments to function MIRR");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, arguments[0], arguments[1], arguments[2]);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            TValue cash_flow,
            TValue finance_rate,
            TValue reinvest_rate)
        {
            // Error code and message text are bundled into one enhanced value for the caller.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                    EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                        ValueProxy<TValue>.Proxy.CreateValue("MIRR not implemented")));
        }
    }
}
