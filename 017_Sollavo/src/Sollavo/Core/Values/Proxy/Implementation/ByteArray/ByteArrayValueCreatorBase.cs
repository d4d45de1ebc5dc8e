namespace Sollavo.Core.Values.Proxy.Implementation.ByteArray
{
    using Sollavo.Core.Values.Proxy.Packing;

    /// <summary>
    /// Provides several common values a byte array value creator uses.
    /// </summary>
    public class ByteArrayValueCreatorBase : IValueCreatorTraits<byte[]>
    {
        /// <summary>
        /// Creates an empty string value.
        /// </summary>
        /// <returns>The empty string.</returns>
        public byte[] CreateEmptyString()
        {
            // The empty string is a two-byte marker, unlike the other single-byte markers here.
            return new byte[] {170, 0};
        }

        /// <summary>
        /// Creates an empty object or array value.
        /// </summary>
        /// <returns>The empty value.</returns>
        public byte[] CreateEmptyValue()
        {
            // Every method returns a new array on each call, but ValueCreatorBase calls them only
            // once and stores the results.
            return new byte[] {174};
        }

        /// <summary>
        /// Creates an unset value.
        /// </summary>
        /// <returns>The unset value.</returns>
        public byte[] CreateUnsetValue()
        {
            return new byte[] {160};
        }

        /// <summary>
        /// Creates an end-of-object value.
        /// </summary>
        /// <returns>The end-of-object value.</returns>
        public byte[] CreateSentinalValue()
        {
            // Marks the end of an object in a packed sequence.
            return new byte[] {206};
        }

        /// <summary>
        /// Creates a boolean true value.
        /// </summary>
        /// <returns>The boolean true value.</returns>
        public byte[] CreateTrueValue()
        {
            // True and false are adjacent marker values, 177 and 176.
            return new byte[] { 177 };
        }

        /// <summary>
        /// Creates a boolean false value.
        /// </summary>
        /// <returns>The boolean false value.</returns>
        public byte[] CreateFalseValue()
        {
            return new byte[] { 176 };
        }

        /// <summary>
        /// Creates an integer zero value.
        /// </summary>
        /// <returns>The integer zero.</returns>
        public byte[] CreateIntegerZeroValue()
        {
            // Integer zero and double zero use different markers, 64 and 208, so the two types
            // stay distinct when encoded.
            return new byte[] {64};
        }

        /// <summary>
        /// Creates a double zero value.
        /// </summary>
        /// <returns>The double zero value.</returns>
        public byte[] CreateDoubleZeroValue()
        {
            return new byte[] {208};
        }
    }
}
