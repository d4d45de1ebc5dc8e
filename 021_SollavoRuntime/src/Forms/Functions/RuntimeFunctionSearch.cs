using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the SEARCH Excel runtime function.<br/>
    /// Returns the number of the character at which a specific character or text string is
    /// first found, reading left to right (not case-sensitive).<br/>
    /// https://support.office.com/en-us/article/SEARCH-function-9AB04538-0E55-4719-A72E-B6F54513B495
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(82)]
    public class RuntimeFunctionSearch<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        /// Matches an escaped asterisk, as Regex.Escape writes it, unless a tilde comes just before
        /// it; a tilde-prefixed star stays literal.
        /// </summary>
        private static readonly Regex _star = new Regex(@"(?<!~)\\\*");
        /// <summary>
        /// Same rule for the question mark: an escaped ? not preceded by a tilde becomes a
        /// wildcard.
        /// </summary>
        private static readonly Regex _question = new Regex(@"(?<!~)\\\?");
        /// <summary>
        ///     Executes the SEARCH Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the SEARCH Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // SEARCH takes two or three arguments; the third, the start position, is optional.
            if ((numberOfArguments < 2) || (numberOfArguments > 3))
            {
                context.LogError("wrong number of arguments to function SEARCH");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     Implementation of the SEARCH Excel function. Allows to search for specified string and return the
        ///     position of string, or an invalid value error if the string is not found.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of SEARCH operation or an invalid value error if substring not found.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            bool isInError = false;
            // Conversions share one error flag, checked once after all arguments are read.
            string findText = context.ResolveAndConvertToString(arguments[0], ref isInError);
            string withinText = context.ResolveAndConvertToString(arguments[1], ref isInError);
            // Positions are 1-based, so the default start is the first character.
            int startpos = 1;
            if (numberOfArguments > 2)
            {
                startpos = context.ResolveAndConvertToInt32(arguments[2], ref isInError);
            }

            // The start must lie within the searched text; for example start 6 in a text of length
            // 5 is rejected, and empty search text always fails here.
            if (isInError || (startpos < 1) || (startpos > withinText.Length))
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // https://support.office.com/en-us/article/SEARCH-function-9AB04538-0E55-4719-A72E-B6F54513B495
            // Search may have wildcards, * and ?
            // To denote a wildcard character or a question mark as is, type ~ before the character.

            if (string.IsNullOrEmpty(findText))
            {
                // An empty search string matches at the very beginning of non-empty text.
                if (!string.IsNullOrEmpty(withinText))
                {
                    // Match the start of the within_text
                    return ValueProxy<TValue>.Create(1);
                }

                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The regex path is taken only when a wildcard is present; plain text uses the faster
            // IndexOf below.
            if (findText.Contains("?") || findText.Contains("*"))
            {
                // Escaping first makes every other regex character literal; then unescaped *
                // becomes .* and ? becomes a single-character dot.
                findText = Regex.Escape(findText);
                findText = _star.Replace(findText, ".*");
                findText = _question.Replace(findText, ".");
                // Tilde-escaped wildcards become literal regex escapes, dropping the tilde; for
                // example "a~*" matches the text "a*".
                findText = findText.Replace(@"~\*", @"\*");
                findText = findText.Replace(@"~\?", @"\?");

                try
                {
                    var regex = new Regex(findText, RegexOptions.IgnoreCase);
                    // The regex starts at the 0-based index startpos - 1, and the match index is
                    // turned back into a 1-based position.
                    var match = regex.Match(withinText, startpos - 1);
                    if (match.Success)
                    {
                        return RuntimeValueProxy<TValue>.Proxy.CreateValue(match.Index + 1);
                    }

                    return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                }
                catch (System.ArgumentException)
                {
                    // When SEARCH has an invalid regex string (e.g. search text contains '[] or other invalid patterns' e.g. '[')
                    return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                }
            }

            // Search is case-insensitive and supports wild cards
            // Find is the same but case-sensitive and doesn't support wild cards
            int pos = withinText.IndexOf(findText, startpos - 1, System.StringComparison.InvariantCultureIgnoreCase);
            // IndexOf gives -1 when not found, which becomes the invalid-value error; otherwise
            // the 0-based index is made 1-based.
            if (pos == -1)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return RuntimeValueProxy<TValue>.Proxy.CreateValue(pos + 1);
        }
    }
}
