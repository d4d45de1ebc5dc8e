using System.Globalization;

namespace System {
    /// <summary>
    /// Provides application-wide string extension methods.
    /// </summary>
    public static class StringExtensions {
        /// <summary>
        /// Returns a new <see cref="System.String"/> with the format 
        /// items within the string replaced by the string representation of the corresponding 
        /// items in the specified arguments. A parameter supplies 
        /// culture-specific formatting information.
        /// </summary>
        /// <param name="obj">The <see cref="System.String"/> to format.</param>
        /// <param name="args">An <see cref="System.Object"/> array containing zero or more objects to format.</param>
        /// <returns>A copy of format in which the format items have been replaced by the string 
        /// representation of the corresponding objects in args.</returns>
        public static string FormatWith(this string obj, params object[] args) {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return string.Format(obj, args);
        }

        /// <summary>
        /// Returns a new <see cref="System.String"/> with the format items within the string replaced by the string representation of the corresponding items in the specified arguments.
        /// A parameter supplies culture-specific formatting information.
        /// </summary>
        /// <param name="obj">The <see cref="System.String"/> to format.</param>
        /// <param name="cultureInfo">A <see cref="System.Globalization.CultureInfo"/> that supplies culture-specific formatting information.</param>
        /// <param name="args">An <see cref="System.Object"/> array containing zero or more objects to format.</param>
        /// <returns>A copy of format in which the format items have been replaced by the string representation of the corresponding objects in args.</returns>
        public static string FormatWith(this string obj, CultureInfo cultureInfo, params object[] args) {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return string.Format(cultureInfo, obj, args);
        }

        /// <summary>
        /// Reverses the text of a string.
        /// </summary>
        /// <param name="input">The string to reverse</param>
        /// <returns>The string in reverse order.</returns>
        public static string Reverse(this string input) {

            // The reversal keeps surrogate pairs intact. For example "a" followed by a pair (high
            // H, low L) becomes H L a, not L H a.
            if (input == null)
                throw new ArgumentNullException("input");

            // create the array so we can do the string magic
            var chars = new char[input.Length];

            // all indexes in reverse
            var inLength = input.Length - 1;

            // walk through each char in the string, starting with the last
            for (int out1 = 0, in1 = inLength; out1 < input.Length; out1++, in1--) {
                // check if it's the second char of a surrogate pair
                if ((input[in1] >= '\udc00' && input[in1] <= '\udfff') && (in1 > 0 && input[in1 - 1] >= '\ud800' && input[in1 - 1] <= '\udbff')) {
                    // keep the pair in its original order
                    chars[out1 + 1] = input[in1];
                    // The pair fills two output slots, so both indexes step twice in this pass.
                    chars[out1] = input[in1 - 1];

                    // skip to the next character
                    out1++; in1--;
                } else {
                    // copy the single char
                    chars[out1] = input[in1];
                }
            }
            // done
            return new string(chars);
        }

        /// <summary>
        /// Extracts the sub string that's between the begin and end delimiters.
        /// </summary>
        /// <param name="source">The string to extract from</param>
        /// <param name="beginDelim">The begining delimiter</param>
        /// <param name="endDelim">The ending delimiter</param>
        /// <param name="caseSensitive">If False (_default_), performs a case insensitive search, True is a case sensitive search</param>
        /// <param name="allowMissingEndDelimiter">If True, then will return everything after the begin delimiter if the end delimiter is missing</param>
        /// <returns>The extracted string, or String.Empty if nothing found</returns>
        public static string Extract(this string source, string beginDelim, string endDelim, bool caseSensitive, bool allowMissingEndDelimiter) {
            // A null or empty source gives String.Empty, not an exception. A null delimiter still
            // throws.
            if (string.IsNullOrEmpty(source))
                return string.Empty;

            int at1, at2;
            if (caseSensitive) {
                at1 = source.IndexOf(beginDelim);
                if (at1 == -1)
                    return string.Empty;

                // The end search starts just past the begin delimiter, so the same delimiter can
                // open and close. For example "[x[" with "[" and "[" gives "x".
                at2 = source.IndexOf(endDelim, at1 + beginDelim.Length);
            } else {
                at1 = source.IndexOf(beginDelim, 0, source.Length, StringComparison.InvariantCultureIgnoreCase);
                if (at1 == -1)
                    return string.Empty;

                // The case-insensitive path uses invariant culture, not ordinal, comparison.
                at2 = source.IndexOf(endDelim, at1 + beginDelim.Length, StringComparison.InvariantCultureIgnoreCase);
            }

            // With allowMissingEndDelimiter, a missing end delimiter returns everything after the
            // begin delimiter.
            if (allowMissingEndDelimiter && at2 == -1) {
                return source.Substring(at1 + beginDelim.Length);
            }

            // at1 is always at least 0 at this point. The at2 test is greater than 1, not 0, so an
            // end delimiter found at index 0 or 1 gives String.Empty.
            if (at1 > -1 && at2 > 1) {
                return source.Substring(at1 + beginDelim.Length, at2 - at1 - beginDelim.Length);
            }

            return string.Empty;
        }

        /// <summary>
        /// Extracts the sub string that's between the begin and end delimiters.
        /// </summary>
        /// <param name="source">The string to extract from</param>
        /// <param name="beginDelim">The begining delimiter</param>
        /// <param name="endDelim">The ending delimiter</param>
        /// <param name="caseSensitive">If False (_default_), performs a case insensitive search, True is a case sensitive search</param>
        /// <returns>The extracted string, or String.Empty if nothing found</returns>
        public static string Extract(this string source, string beginDelim, string endDelim, bool caseSensitive) {
            return source.Extract(beginDelim, endDelim, caseSensitive, false);
        }

        /// <summary>
        /// Extracts the sub string that's between the begin and end delimiters.
        /// </summary>
        /// <param name="source">The string to extract from</param>
        /// <param name="beginDelim">The begining delimiter</param>
        /// <param name="endDelim">The ending delimiter</param>
        /// <returns>The extracted string, or String.Empty if nothing found</returns>
        public static string Extract(this string source, string beginDelim, string endDelim) {
            // Defaults to a case-insensitive search and a required end delimiter.
            return source.Extract(beginDelim, endDelim, false, false);
        }

        public static bool EqualsIgnoreCase(this string first, string second) {
            return string.Equals(first, second, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool StartsWithIgnoreCase(this string text, string prefix) {
            return text.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
