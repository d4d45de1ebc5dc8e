/*
 * Registers DBCS with a check for exactly one argument. Any other count logs an error and returns
 * the invalid-value error. Implementation receives that single argument unread and returns an
 * enhanced value that pairs the not-implemented error with a message text.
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
    [FunctionMetadata((int)RuntimeFunctionID.DBCS)]
    public class RuntimeFunctionDbcs<TValue>:IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function DBCS");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // Indexing is in range because the check above has confirmed exactly one argument.
            return Implementation(context, arguments[0]);

        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context,
            TValue text)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("DBCS not implemented")));
        }
    }

}
