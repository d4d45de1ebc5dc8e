/*
 * Exposes ISERR. Call accepts exactly one argument and forwards it unresolved as expression to
 * Implementation. Implementation responds with an error value that pairs
 * RuntimeErrorNotImplemented with a message naming ISERR.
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

    [FunctionMetadata(126)]
    public class RuntimeFunctionIserr<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // Any count other than one logs the error and returns the invalid-value error. Because
            // of this check, arguments[0] is read only when it exists.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ISERR");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, arguments[0]);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            TValue expression)
        {
            // The message becomes its own value and is wrapped with the error code, so callers see
            // both.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("ISERR not implemented")));
        }
    }
}
