/*
 * Builds a multi-line text report of an exception and, recursively, of each inner exception. Both
 * public overloads enter the private Format with innerException false. Each nested exception is
 * rendered by a recursive call with true, tab-indented, and appended after the outer footer. The
 * result always ends with exactly one newline.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// Static class for formatting exceptions including inner exceptions.
    /// </summary>
    public static class ExceptionFormatter
    {
        /// <summary>
        /// Formats the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>Formatted exception.</returns>
        public static string Format(Exception exception)
        {
            // The exception's own Source is passed as sender, so when Source is set the report
            // shows Sender and Source with the same value.
            return Format(exception.Source, exception, false);
        }

        /// <summary>
        /// Formats the specified exception.
        /// </summary>
        /// <param name="sender">The object that caused the exception.</param>
        /// <param name="exception">The exception.</param>
        /// <returns>Formatted exception.</returns>
        public static string Format(string sender, Exception exception)
        {
            return Format(sender, exception, false);
        }

        /// <summary>
        /// innerException chooses the header and footer text and whether this level's text is
        /// indented.
        /// </summary>
        private static string Format(string sender, Exception exception, bool innerException)
        {
            var buffer = new StringBuilder();

            // Only the top-level block gets a timestamp in the current culture's general date
            // format.
            if (!innerException)
            {
                buffer.Append("==EXCEPTION==  ").
                    AppendLine(DateTime.Now.ToString("G", DateTimeFormatInfo.CurrentInfo));
            }
            else
            {
                // The leading blank line separates an inner block from the outer footer once
                // indented.
                buffer.AppendLine().Append("===INNER EXCEPTION===  ");
            }

            buffer.
                AppendLine().
                Append("MESSAGE: ").AppendLine(exception.Message).
                AppendLine().
                Append("Exception Type: ").AppendLine(exception.GetType().Name);

            if (String.IsNullOrEmpty(sender) == false)
            {
                buffer.Append("Sender: ").AppendLine(sender);
            }

            if (exception.Source != null)
            {
                buffer.Append("Source: ").AppendLine(exception.Source);
            }

            if (exception.TargetSite != null)
            {
                buffer.Append("Method: ").AppendLine(exception.TargetSite.Name);
            }

            if (String.IsNullOrEmpty(exception.StackTrace) == false)
            {
                buffer.Append("Stack trace:").AppendLine().AppendLine(exception.StackTrace);
            }

            if (exception.Data.Count > 0)
            {
                buffer.AppendLine("User Data:");

                foreach (DictionaryEntry keyValue in exception.Data)
                {
                    // Null keys or values in Data print as "<null>" instead of throwing.
                    buffer.AppendLine(string.Format("Key: {0}, Value: {1}",
                            keyValue.Key == null ? "<null>" : keyValue.Key.ToString(),
                            keyValue.Value == null ? "<null>" : keyValue.Value.ToString()
                        ));
                }
            }

            if (!innerException)
            {
                buffer.AppendLine("==END EXCEPTION==");
            }
            else
            {
                buffer.AppendLine("===END INNER EXCEPTION===");
            }

            if (exception.InnerException != null)
            {
                // Each level indents its whole buffer, including nested output, so tabs accumulate
                // by depth: the innermost of two nested exceptions gets two tabs per line.
                buffer.AppendLine(Format(exception.InnerException.Source, exception.InnerException, true));
            }

            if (innerException)
            {
                // This leaves a tab after the final newline, which the loop below removes.
                buffer.Replace(Environment.NewLine, Environment.NewLine + "\t");
            }

            // Strips trailing tabs, CR and LF left by the indent step and the recursive
            // AppendLine. The header text means the buffer is never empty here.
            while (buffer[buffer.Length - 1] == '\t' ||
                   buffer[buffer.Length - 1] == '\r' ||
                   buffer[buffer.Length - 1] == '\n')
                buffer.Length--;

            buffer.AppendLine();
            return buffer.ToString();
        }
    }
}
