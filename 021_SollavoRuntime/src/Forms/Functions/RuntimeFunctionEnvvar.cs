/*
 * Handles ENVVAR. Call checks for exactly one argument, resolves that argument to a string through
 * the context, and passes the string to Implementation. Implementation returns an error value
 * carrying RuntimeErrorNotImplemented and a message naming ENVVAR.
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

    [FunctionMetadata(524)]
    public class RuntimeFunctionEnvvar<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // err gathers the failure of the count check and of the string conversion, so one test
            // after both decides whether Call bails out.
            var err = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function ENVVAR");
                err = true;
            }
            // The guard keeps a call with zero arguments from indexing an empty list. With two
            // arguments, the first one is still resolved, and only then does err cause the
            // invalid-value return.
            var arg0Value = numberOfArguments > 0 ?
                context.ResolveAndConvertToString(arguments[0], ref err) : null;
            if (err) { return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue; }
            return this.Implementation(context, arg0Value);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            string argName)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("ENVVAR not implemented")));
        }
    }
}
