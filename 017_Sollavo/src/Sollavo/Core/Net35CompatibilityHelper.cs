using System;

namespace Sollavo.Core
{
    /// <summary>
    /// Guid parsing helpers targetting the
    /// .Net 3.5 framework.
    /// </summary>
    public static class Net35CompatibilityHelper {

        /// <summary>
        /// Attempts to parse a guid from the given string in a .Net 3.5 compatible
        /// format.
        /// </summary>
        /// <param name="guidString">The string to parse</param>
        /// <returns>The parsed guid.</returns>
        public static Guid ParseGuid(string guidString)
        {
            // The Guid constructor throws ArgumentNullException for null and FormatException for a
            // badly formed string.
            return new Guid(guidString);
        }

        /// <summary>
        /// Attempts to parse a guid from the string given in a .Net 3.5 compatible format.
        /// This method will return false if the parse was unsuccessful, and the out
        /// parameter will be a default empty Guid.
        /// </summary>
        /// <param name="guidString">The string to parse.</param>
        /// <param name="guid">The resulting guid from the parse.</param>
        /// <returns>true if the string was parsed, otherwise false.</returns>
        public static bool TryParseGuid(string guidString, out Guid guid)
        {
            // Guid.TryParse does not exist on .NET 3.5, so the constructor is tried and its
            // FormatException caught.
            try
            {
                guid = new Guid(guidString);
                return true;
            }
            catch (FormatException)
            {
                // Only FormatException is caught. A null string still throws ArgumentNullException
                // out of this method.
                guid = default(Guid); // 00000000-0000-0000-0000-000000000000 = empty guid.
                return false;
            }
        }
    }
}
