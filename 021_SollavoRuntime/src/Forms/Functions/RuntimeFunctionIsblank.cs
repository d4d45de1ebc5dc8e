/*
 * Exposes ISBLANK. Call accepts exactly one argument and forwards it unresolved as reference to
 * Implementation. Implementation responds with an error value combining RuntimeErrorNotImplemented
 * and a message naming ISBLANK.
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

    [FunctionMetadata(129)]
    public class RuntimeFunctionIsblank<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // Any count other than one logs the error and returns the invalid-value error. This
            // also keeps arguments[0] from being read when the list is empty.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ISBLANK");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, arguments[0]);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            TValue reference)
        {
            // The text value is wrapped with the error code so the message reaches the caller
            // together with the error.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("ISBLANK not implemented")));
        }
    }
}
