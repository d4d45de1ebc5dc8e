using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the TABLENAME Excel runtime function.
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(535)]
    public class RuntimeFunctionTablename<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the TABLENAME Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the TABLENAME Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // Only an upper bound is checked, so zero, one or two arguments are all accepted.
            if (numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function TABLENAME");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The count is forwarded since zero, one or two arguments may arrive.
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     Implementation of the TABLENAME Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of the TABLENAME operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // The not-implemented error carries a message naming TABLENAME.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("TABLENAME not implemented")));
        }
    }
}
