/*
 * Registers FIXLEN, which requires exactly four arguments. Any other count logs an error and
 * returns the invalid-value error. Implementation leaves its inputs unread and returns an enhanced
 * value that pairs the not-implemented error with a message text.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Descriptors;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)RuntimeFunctionID.FIXLEN)]
    public class RuntimeFunctionFixlen<TValue>:IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Three or five arguments are rejected just like none; only a count of four reaches
            // Implementation.
            if (numberOfArguments != 4)
            {
                context.LogError("wrong number of arguments to function FIXLEN");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, numberOfArguments, arguments);

        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            IList<TValue> arguments)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("FIXLEN not implemented")));
        }
    }

}
