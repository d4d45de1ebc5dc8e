/*
 * Exposes SYD. Call requires exactly four arguments and forwards them unresolved, in order, as
 * cost, salvage, life and period to Implementation. Implementation replies with an error value
 * combining RuntimeErrorNotImplemented and a message.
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

    [FunctionMetadata(143)]
    public class RuntimeFunctionSyd<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // Only a count of exactly four passes. Three or five arguments log the error and
            // return the invalid-value error, so indexes 0 to 3 are read only when they exist.
            if (numberOfArguments != 4)
            {
                context.LogError("wrong number of arguments to function SYD");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, arguments[0], arguments[1], arguments[2], arguments[3]);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            TValue cost,
            TValue salvage,
            TValue life,
            TValue period)
        {
            // Error code and message text are bundled so the caller receives both in one value.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                    EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                        ValueProxy<TValue>.Proxy.CreateValue("SYD not implemented")));
        }
    }
}
