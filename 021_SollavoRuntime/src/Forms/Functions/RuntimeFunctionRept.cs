using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the REPT Excel runtime function.<br/>
    /// Allows to replicate a text string as specified.<br/>
    /// https://support.office.com/en-us/article/REPT-function-04C4D778-E712-43B4-9C15-D656582BB061
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(30)]
    public class RuntimeFunctionRept<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the REPT Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the REPT Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // REPT takes exactly two arguments, the text and the repeat count; any other count is
            // logged and rejected.
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function REPT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // Both arguments are passed unresolved, so references and errors reach Implementation
            // as given.
            return Implementation(context, arguments[0], arguments[1]);
        }

        /// <summary>
        ///     Implementation of the REPT Excel function. Allows to replicate a text string
        ///     as specified by the number of times.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="text">
        ///     > Text that you want to repeat, as text, a reference to a cell containing text,
        ///     or a defined name that refers to text.
        /// </param>
        /// <param name="number">
        ///     > Number of the times that you want to repeat text, as a number, a reference to a
        ///     cell containing a number, or a defined name that refers to a number.
        /// </param>
        /// <returns>The likely outcome (double) of the REPT operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue text,
            TValue number)
        {
            // The not-implemented error carries a message naming REPT so it can be traced back to
            // this function.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("REPT not implemented")));
        }
    }
}
