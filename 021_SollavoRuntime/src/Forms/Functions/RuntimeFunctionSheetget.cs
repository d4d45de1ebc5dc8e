using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the SHEETGET Excel runtime function.
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(481)]
    public class RuntimeFunctionSheetget<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the SHEETGET Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the SHEETGET Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // SHEETGET accepts between 2 and 30 arguments inclusive; counts outside that range are
            // logged and rejected.
            if (numberOfArguments < 2 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function SHEETGET");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The count is forwarded because the number of trailing arguments varies.
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     Implementation of the SHEETGET Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of the SHEETGET operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // The not-implemented error carries a message naming SHEETGET.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("SHEETGET not implemented")));
        }
    }
}
