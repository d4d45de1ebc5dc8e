using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the REPLACE Excel runtime function.<br/>
    /// Allows to replace part of a text string with a different text string.<br/>
    /// https://support.office.com/en-us/article/REPLACE-function-C856FF7A-41A1-4A16-A4A1-B0ECCE147FA9
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(119)]
    public class RuntimeFunctionReplace<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the REPLACE Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the REPLACE Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // Errors are collected in one flag so a wrong count and every failed conversion all
            // lead to the same invalid-value result.
            var isInError = false;

            // REPLACE needs exactly four arguments; a wrong count is logged but evaluation goes on
            // so each present argument is still resolved.
            if (numberOfArguments != 4)
            {
                context.LogError("wrong number of arguments to function REPLACE");
                isInError = true;
            }

            // Each guard reads an argument only when the list holds it, so a short call never
            // indexes past the end; missing ones get the type default.
            string origtext = (numberOfArguments > 0) ? context.ResolveAndConvertToString(arguments[0], ref isInError) : default(string);
            // Start and count are resolved as doubles, so fractional positions are passed on
            // unrounded.
            double start = (numberOfArguments > 1) ? (double)context.ResolveAndConvertToDouble(arguments[1], ref isInError) : default(double);
            double numchars = (numberOfArguments > 2) ? (double)context.ResolveAndConvertToDouble(arguments[2], ref isInError) : default(double);
            string repltext = (numberOfArguments > 3) ? context.ResolveAndConvertToString(arguments[3], ref isInError) : default(string);

            // Checked only after all four conversions, since any of them may set the flag.
            if (isInError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, origtext, start, numchars, repltext);
        }

        /// <summary>
        ///     Implementation of the REPLACE Excel function. Allows to replace part of a text string with a different
        ///     text string.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="argorig_text">
        ///     > Is the text that contains the characters you want to
        ///     replace. <br/>
        ///     > Can be a text string enclosed in quotation marks or a reference to a cell
        ///     containing a text string.
        /// </param>
        /// <param name="argstart_position">
        ///     > Is the position of the character in orig_text that you
        ///     want to replace with new_text. <br/>
        ///     > Can be a number or a reference to a cell containing a number.
        /// </param>
        /// <param name="argnum_chars">
        ///     > Is the number of characters in orig_text that you want
        ///     REPLACE to replace with repl_text. <br/>
        ///     > Can be a number or a reference to a cell containing a number.
        /// </param>
        /// <param name="argrepl_text">
        ///     > Is the text that will replace characters in orig_text. <br/>
        ///     > Can be a text string enclosed in quotation marks or a reference to a cell containing
        ///     a text string
        /// </param>
        /// <returns>The likely outcome (double) of REPLACE operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, string argorig_text,
            double argstart_position, double argnum_chars, string argrepl_text)
        {
            // The not-implemented error carries a message naming REPLACE so the unfinished path
            // can be told apart from a conversion error.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("REPLACE not implemented")));
        }
    }
}
