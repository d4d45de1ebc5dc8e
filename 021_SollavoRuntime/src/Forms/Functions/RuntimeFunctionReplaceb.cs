using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This file implements the REPLACEB Excel runtime function.<br/>
    /// Replaces part of a text string, based on the number of bytes you specify, with a different text string.<br/>
    /// https://support.office.com/en-us/article/REPLACEB-function-78B89BA8-F843-4D6E-A3F5-A82EEC3E504A
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(207)]
    public class RuntimeFunctionReplaceb<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the REPLACEB Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the REPLACEB Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // REPLACEB takes exactly four arguments; any other count is logged and rejected before
            // indexing the list.
            if (numberOfArguments != 4)
            {
                context.LogError("wrong number of arguments to function REPLACEB");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The four arguments are passed unresolved and in order, as original text, start, byte
            // count and replacement text.
            return Implementation(context, arguments[0], arguments[1], arguments[2], arguments[3]);
        }

        /// <summary>
        ///     Implementation of the REPLACEB Excel function. Replaces part of a text string, based on the number of bytes
        ///     you specify, with a different text string.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="orig_text">
        ///     > Text in which you want to replace some characters, given as text,
        ///     a reference to a cell containing text, or a defined name that refers to text.
        /// </param>
        /// <param name="start_position">
        ///     > Position of the character in old_text that you want to replace with new_text,
        ///     given as a number, a reference to a cell containing a number, or a defined name that refers to a number.
        /// </param>
        /// <param name="num_bytes">
        ///     > Number of characters in old_text that you want REPLACEB to replace with new_text,
        ///     given as a number, a reference to a cell containing a number, or a defined name that refers to a number.
        /// </param>
        /// <param name="repl_text">
        ///     > Text that will replace characters in old_text, given as text, a reference to a cell
        ///     containing text, or a defined name that refers to text.
        /// </param>
        /// <returns>The likely outcome (double) of REPLACEB operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue orig_text,
            TValue start_position, TValue num_bytes, TValue repl_text)
        {
            // The not-implemented error is wrapped with a message naming REPLACEB so the caller
            // can tell which function was reached.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("REPLACEB not implemented")));
        }
    }
}
