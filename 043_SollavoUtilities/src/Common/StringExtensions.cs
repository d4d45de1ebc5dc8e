using System;
using System.Text;
using System.Linq;
namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// Extensions for string.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Determines whether this string is considered true.
        /// </summary>
        /// <param name="str">The string to evaluate.</param>
        /// <returns>
        /// 	<c>true</c> if specified string is true; otherwise, <c>false</c>.
        /// </returns>
        public static bool ToBool(this string str)
        {
            return ToBool(str, false);
        }

        /// <summary>
        /// Converts the specified string to a bool if possible.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <param name="defaultValue">If the string provided can't be converted the value this returns.</param>
        /// <returns>True or False</returns>
        public static bool ToBool(this string str, bool defaultValue)
        {
            // Only the first character decides the result, so "Yes", "y" and "1abc" are all true.
            string upperStr = str == null ? null : str.ToUpper();

            if (string.IsNullOrEmpty(upperStr)) 
                return defaultValue;

            if (upperStr[0].Equals('T') || upperStr[0].Equals('Y') || upperStr[0].Equals('1')) return true;
            // Any other first character, and null or empty input, returns the default value.
            if (upperStr[0].Equals('F') || upperStr[0].Equals('N') || upperStr[0].Equals('0')) return false;

            return defaultValue;
        }

        /// <summary>
        /// Returns true if a string contains binary characters.
        /// </summary>
        /// <param name="str">The string to evaluate.</param>
        /// <returns>True if the specified string contains binary.</returns>
        public static bool ContainsBinary(this string str)
        {
            // Tab, line feed, form feed and carriage return count as text; every other character
            // below 32 counts as binary.
            return str.Any(c => c < 32 && c != '\t' && c != '\n' && c != '\f' && c != '\r');
        }

        /// <summary>
        /// Formats the string using the string.format function.
        /// Returns the new string.
        /// </summary>
        /// <param name="str">The string which will be treated as the formatter string.</param>
        /// <param name="objects">The objects to be applied in the string.</param>
        /// <returns></returns>
        public static string Formats(this string str, params object[] objects)
        {
            return string.Format(str, objects);
        }

        /// <summary>
        /// Repeats the specified string so many times.
        /// </summary>
        /// <param name="str">The string to repeat.</param>
        /// <param name="repetitions">The number of time to repeat the string.</param>
        /// <returns>The newly reperated string.</returns>
        public static string Repeat(this string str, int repetitions)
        {
            // The capacity is the exact result length; zero repetitions yield an empty string.
            var sb = new StringBuilder(str.Length * repetitions);
            for (int i = 0; i < repetitions; i++)
                sb.Append(str);

            return sb.ToString();
        }

        /// <summary>
        /// Replaces the character in the specified string at the specified position.
        /// </summary>
        /// <param name="str">The string to modify.</param>
        /// <param name="index">The index of the string to replace.</param>
        /// <param name="newChar">The newChar to insert.</param>
        /// <returns>The new string.</returns>
        public static string ReplaceChar(this string str, int index, char newChar)
        {
            // The index must lie within the string; otherwise Substring throws.
            return str.Substring(0, index) + newChar + str.Substring(index + 1, str.Length - index - 1);
        }

        /// <summary>
        /// Deletes the char in the specified string at the specified position.
        /// </summary>
        /// <param name="str">The string to modify.</param>
        /// <param name="index">The index to delete.</param>
        /// <returns>The new string.</returns>
        public static string DeleteChar(this string str, int index)
        {
            // The index must lie within the string; otherwise Substring throws.
            return str.Substring(0, index) + str.Substring(index + 1, str.Length - index - 1);
        }
    }
}
