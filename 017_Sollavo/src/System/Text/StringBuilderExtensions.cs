using System.Text;

namespace System.Text {
    public static class StringBuilderExtensions {
        /// <summary>
        /// Appends a formatted string and line into a StringBuilder
        /// </summary>
        public static void AppendFormatLine(this StringBuilder builder, string format, params object[] args) {
            // The format is culture-sensitive under the current culture, and the line terminator
            // is Environment.NewLine.
            builder.AppendFormat(format, args);
            builder.AppendLine();
        }
    }
}
