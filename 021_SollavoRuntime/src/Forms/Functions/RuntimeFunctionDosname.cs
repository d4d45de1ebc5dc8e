/*
 * Registers DOSNAME, which takes no arguments. Any argument count other than zero logs an error
 * and returns the invalid-value error. Implementation returns an enhanced value that pairs the
 * not-implemented error with a message text.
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
    [FunctionMetadata((int)RuntimeFunctionID.DOSNAME)]
    public class RuntimeFunctionDosname<TValue>:IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Even one argument is rejected; the function accepts an empty argument list only.
            if (numberOfArguments != 0)
            {
                context.LogError("wrong number of arguments to function DOSNAME");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context);

        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("DOSNAME not implemented")));
        }
    }

}
