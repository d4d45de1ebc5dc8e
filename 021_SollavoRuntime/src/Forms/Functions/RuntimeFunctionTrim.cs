using System.Linq;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using System.Text;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This file implements the TRIM Excel runtime function.<br/>
    /// Removes spaces from text.<br/>
    /// https://support.office.com/en-us/article/TRIM-function-410B7771-9DE8-4F9F-BFBB-8DD61B960BCB
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(118)]
    public class RuntimeFunctionTrim<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the TRIM Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the TRIM Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            var isInError = false;
            // A wrong count is logged but only sets the flag, so the shared error check below
            // returns the result.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function TRIM");
                isInError = true;
            }

            // The argument is read only if one exists, so calling with none does not index an
            // empty list.
            string arg = (numberOfArguments > 0) ? context.ResolveAndConvertToString(arguments[0], ref isInError) : default(string);

            if (isInError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, arg);
        }

        /// <summary>
        ///     This function implements Excel's TRIM function.
        ///     White space is removed from the beginning and end of the specified string,
        ///     and each run of inner white space is reduced to a single character.
        /// </summary>
        private static string ExcelTrim(string value)
        {
            // Trimming the ends first means the loop below only has to collapse inner runs.
            string trimmedValue = value.Trim();

            // Text that is all white space becomes empty.
            if (trimmedValue.Length == 0)
            {
                return string.Empty;
            }

            var modifiedValue = new StringBuilder();
            bool lastCharWasAWordSeparator = false;

            for (var i = 0; i < trimmedValue.Length; i++)
            {
                // Any Unicode white space counts, not only the space character.
                if (char.IsWhiteSpace(trimmedValue, i))
                {
                    if (!lastCharWasAWordSeparator)
                    {
                        // The first character of a run is kept as it is, so a tab in a run stays a
                        // tab; for example "a \t b" becomes "a b" with the space kept.
                        modifiedValue.Append(trimmedValue[i]);
                        lastCharWasAWordSeparator = true;
                    }
                }
                else
                {
                    lastCharWasAWordSeparator = false;
                    modifiedValue.Append(trimmedValue[i]);
                }
            }

            return modifiedValue.ToString();
        }

        /// <summary>
        ///     Implementation of the TRIM Excel function. Allows to remove spaces from text.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="argtext">Is the text from which you want spaces removed.</param>
        /// <returns>The likely outcome (double) of TRIM operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, string argtext)
        {
            // The trimmed string is wrapped as a runtime value through the context.
            return context.CreateValue(ExcelTrim(argtext));            
        }
    }
}
