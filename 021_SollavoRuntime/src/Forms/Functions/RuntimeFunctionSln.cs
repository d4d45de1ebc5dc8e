/*
 * Exposes SLN. Call requires exactly three arguments and passes them unresolved, in order, as
 * cost, salvage and life to Implementation. Implementation returns an error value pairing
 * RuntimeErrorNotImplemented with a message naming SLN.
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

    [FunctionMetadata(142)]
    public class RuntimeFunctionSln<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // Only a count of exactly three passes. Any other count logs the error and returns the
            // invalid-value error before arguments is indexed.
            if (numberOfArguments != 3)
            {
                context.LogError("wrong number of arguments to function SLN");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, arguments[0], arguments[1], arguments[2]);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            TValue cost,
            TValue salvage,
            TValue life)
        {
            // The message becomes its own value and is wrapped with the error code for the caller.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                    EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                        ValueProxy<TValue>.Proxy.CreateValue("SLN not implemented")));
        }
    }
}
