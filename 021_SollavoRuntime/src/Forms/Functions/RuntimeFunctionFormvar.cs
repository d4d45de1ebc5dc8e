/*
 * Handles FORMVAR. Call requires exactly one argument, converts it to a string through the
 * context, and hands the string to Implementation. Implementation returns an error value pairing
 * RuntimeErrorNotImplemented with a message naming FORMVAR.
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

    [FunctionMetadata(522)]
    public class RuntimeFunctionFormvar<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // One flag collects both the argument-count failure and any conversion failure
            // reported through the ref parameter, so a single check later covers both.
            var err = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function FORMVAR");
                err = true;
            }
            // Conversion runs whenever at least one argument exists, even after a count error.
            // With no arguments, the list is never indexed and null is used instead.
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
						ValueProxy<TValue>.Proxy.CreateValue("FORMVAR not implemented")));
        }
    }
}
