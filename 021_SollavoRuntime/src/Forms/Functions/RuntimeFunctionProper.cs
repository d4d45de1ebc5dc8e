using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the PROPER Excel runtime function.<br/>
    /// Allows to capitalize text.<br/>
    /// https://support.office.com/en-us/article/PROPER-function-52a99a87-d592-4b98-84ad-bb60a2466dca
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(114)]
    public class RuntimeFunctionProper<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the PROPER Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the PROPER Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // PROPER takes exactly one argument; any other count is logged and answered with the
            // invalid-value error before the argument list is read.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function PROPER");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The argument is passed through unresolved, so a cell reference reaches
            // Implementation as it was given.
            return Implementation(context, arguments[0]);
        }

        /// <summary>
        ///     Implementation of the PROPER Excel function. Allows to capitalize text
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="text">
        ///     > Returns text that is in proper case — that is, with the first letter of each word in uppercase
        ///     and all other letters in lowercase. Text can be a result returned from a formula, text in
        ///     quotation marks, or a reference to a cell containing text you want to partially capitalize.
        /// </param>
        /// <returns>The likely outcome (double) of PROPER operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue text)
        {
            // The result pairs the not-implemented error with a readable message naming the
            // function, so callers see which function was reached rather than a bare error.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("PROPER not implemented")));
        }
    }
}
