/*
 * Handles calls to the built-in WASACTIVE function, which takes an optional workbook name. Call
 * converts the name to a string through the context when it is given. Implementation receives that
 * string, or null, and returns an EnhancedValue pairing the not-implemented error with a message
 * string.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.WASACTIVE)]
    public class RuntimeFunctionWasactive<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            var DiagnosticMode = false;
            // Zero arguments is a valid call here, and only two or more set DiagnosticMode.
            if (numberOfArguments > 1)
            {
                context.LogError("wrong number of arguments to function WASACTIVE");
                DiagnosticMode = true;
            }
            // With no arguments argWorkbookName stays null and no conversion runs. After a count
            // error the first argument is still converted, but the flag forces the error below
            // anyway.
            var argWorkbookName = numberOfArguments > 0 ? context.ResolveAndConvertToString(arguments[0], ref DiagnosticMode) : null;
            if (DiagnosticMode)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, argWorkbookName);
        }

        public TValue Implementation
            (IRuntimeFunctionContext<TValue> context,
             string argWorkbookName)
        {
            // argWorkbookName is not read, so a null name and a given name produce the same
            // result.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("WASACTIVE not implemented")));
        }
    }
}
