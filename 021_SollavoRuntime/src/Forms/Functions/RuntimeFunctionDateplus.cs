/*
 * Registers DATEPLUS under its function ID and checks only how many arguments it gets. Call
 * accepts one to three and otherwise logs an error and returns the invalid-value error.
 * Implementation disregards its inputs and returns an enhanced value that combines the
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
    [FunctionMetadata((int)RuntimeFunctionID.DATEPLUS)]
    public class RuntimeFunctionDateplus<TValue>:IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 3)
            {
                context.LogError("wrong number of arguments to function DATEPLUS");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, numberOfArguments, arguments);

        }

        /// <summary>
        /// Reached for every accepted call; the argument list is passed in but never read, so all
        /// inputs give the same result.
        /// </summary>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            IList<TValue> arguments)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
                EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("DATEPLUS not implemented")));
        }
    }

}
