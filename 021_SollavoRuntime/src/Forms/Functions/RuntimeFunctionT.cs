using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the T Excel runtime function.<br/>
    /// Tests whether a value is text and returns text if it is,
    /// or double quotes ("")
    /// if the value is not text.
    /// https://support.office.com/en-us/article/T-function-FB83AEEC-45E7-4924-AF95-53E073541228
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(130)]
    public class RuntimeFunctionT<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the T Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the T Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // T takes exactly one argument; any other count is logged and rejected before the list
            // is read.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function T");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The value is passed unresolved, since T must see whether it is text, including error
            // values.
            return Implementation(context, arguments[0]);
        }

        /// <summary>
        ///     Implementation of the T Excel function. Allows to test if value is string.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="value">
        ///     Is any value, or a value to which you refer. A value to which you refer may be cell, formula, or one of the error
        /// </param>
        /// <returns>The likely outcome (double) of T operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue value)
        {
            // The not-implemented error carries a message naming T.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("T not implemented")));
        }
    }
}
