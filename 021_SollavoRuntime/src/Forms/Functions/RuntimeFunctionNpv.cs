/*
 * Exposes NPV. Call accepts between one and thirty arguments and passes the count with the
 * unconverted list to Implementation. Implementation replies with an error value made from
 * RuntimeErrorNotImplemented and a message naming NPV.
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

    [FunctionMetadata(11)]
    public class RuntimeFunctionNpv<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The bounds are inclusive. For example, 1 and 30 arguments pass, while 0 or 31 log
            // the error and return the invalid-value error without reaching Implementation.
            if (numberOfArguments < 1 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function NPV");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // Bundling the message with the error code means the caller receives a readable reason
            // along with the error.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                    EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                        ValueProxy<TValue>.Proxy.CreateValue("NPV not implemented")));
        }
    }
}
