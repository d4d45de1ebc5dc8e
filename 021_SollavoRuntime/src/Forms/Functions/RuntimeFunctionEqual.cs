/*
 * Tests two values for equality for the built-in Equal operator. Call requires exactly two
 * arguments. Implementation fully resolves both through the context and compares them with the
 * value proxy's IsEqualTo, and Call wraps the resulting boolean as a runtime value.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.Equal)]
    public class RuntimeFunctionEqual<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            var DiagnosticMode = false;
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function Equal");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            // The arguments are passed without any number or string conversion, so the result
            // follows the proxy's own equality rules.
            bool CalculatedResult = Implementation(context, ref DiagnosticMode, arguments[0], arguments[1]);
            if (DiagnosticMode)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return context.CreateValue(CalculatedResult);
        }

        public bool Implementation
            (IRuntimeFunctionContext<TValue> context,
             ref bool gotError,
             TValue Left,
             TValue Right)
        {
            // Both sides are deep-resolved first, so a reference is compared by the value it leads
            // to.
            Left = context.DeepResolveToValue(Left);
            Right = context.DeepResolveToValue(Right);
            return RuntimeValueProxy<TValue>.Proxy.IsEqualTo(Left, Right);
        }
    }
}
