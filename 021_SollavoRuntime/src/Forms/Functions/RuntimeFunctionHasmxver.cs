/*
 * Handles HASMXVER. Call requires exactly one argument, resolves it to a string through the
 * context, and passes it as argVersion to Implementation. Implementation returns an error value
 * carrying RuntimeErrorNotImplemented and a message naming HASMXVER.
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

    [FunctionMetadata(511)]
    public class RuntimeFunctionHasmxver<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // err records both a wrong argument count and a failed string conversion, because
            // ResolveAndConvertToString reports through the same ref flag.
            var err = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function HASMXVER");
                err = true;
            }
            // With no arguments, this yields null instead of indexing the empty list. With two or
            // more, the first is converted before the invalid-value error is returned.
            var arg0Value = numberOfArguments > 0 ?
                context.ResolveAndConvertToString(arguments[0], ref err) : null;
            if (err) { return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue; }
            return this.Implementation(context, arg0Value);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            string argVersion)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("HASMXVER not implemented")));
        }
    }
}
