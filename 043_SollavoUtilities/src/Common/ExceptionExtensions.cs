using System;

namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// Static class for formatting exceptions including inner exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Formats the specified exception.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>Formatted exception.</returns>
        public static string Format(this Exception ex)
        {
            // Formats with the exception's own Source as the sender, so the sender line repeats
            // the Source value when Source is set.
            return ExceptionFormatter.Format(ex);
        }
    }
}
