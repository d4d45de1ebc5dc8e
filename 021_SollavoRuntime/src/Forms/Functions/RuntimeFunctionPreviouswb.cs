/*
 * PREVIOUSWB accepts zero or one argument and converts a given argument to a boolean. Whatever
 * that boolean is, it then answers with a not-implemented error value and message.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(495)]
    public class RuntimeFunctionPreviouswb<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Set by a wrong argument count or by a failed boolean conversion; either way the call
            // returns the invalid-value error.
            bool unknown = false;

            if (numberOfArguments > 1)
            {
                context.LogError("wrong number of arguments to function PREVIOUSWB");
                unknown = true;
            }

            // With no argument the value defaults to false. With too many, the first argument is
            // still converted before the error is returned.
            var argValue = numberOfArguments > 0 ? context.ResolveAndConvertToBool(arguments[0], ref unknown) : false;

            if (unknown)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, argValue);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, bool argUnknown)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue(
                    "PREVIOUSWB not implemented")));
        }
    }
}
