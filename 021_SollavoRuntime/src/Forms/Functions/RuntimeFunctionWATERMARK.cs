/*
 * Handles calls to the built-in WATERMARK function. Call accepts one to seven arguments and
 * otherwise hands the count and the raw list to Implementation. Implementation returns an
 * EnhancedValue that combines the not-implemented error with a message string.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.BuiltIn;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)BuiltInFunctionEnum.WATERMARK)]
    public class RuntimeFunctionWatermark<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // The range is inclusive: 1 to 7 arguments pass, while 0 or 8 are logged and rejected
            // with the invalid-value error.
            if (numberOfArguments < 1 || numberOfArguments > 7)
            {
                context.LogError("wrong number of arguments to function WATERMARK");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // Arguments are forwarded unresolved, so any conversion of the optional arguments is
            // up to Implementation.
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            // The inputs are ignored, and the error is returned as a value rather than as an
            // exception.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("WATERMARK not implemented")));
        }
    }
}
