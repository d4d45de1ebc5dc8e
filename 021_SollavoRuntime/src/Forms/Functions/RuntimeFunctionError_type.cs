/*
 * Exposes ERROR.TYPE. Call accepts exactly one argument and passes it unresolved, as a raw TValue,
 * to Implementation. Implementation replies with an error value combining
 * RuntimeErrorNotImplemented and a message text.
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

    [FunctionMetadata(261)]
    public class RuntimeFunctionError_type<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // Calls with zero or two arguments log the error and return the invalid-value error.
            // arguments[0] is indexed only after this check guarantees that it exists.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ERROR.TYPE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, arguments[0]);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            TValue error_ref)
        {
            // The message is wrapped as its own value so that it travels alongside the error code.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                    EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                        ValueProxy<TValue>.Proxy.CreateValue("ERROR.TYPE not implemented")));
        }
    }
}
