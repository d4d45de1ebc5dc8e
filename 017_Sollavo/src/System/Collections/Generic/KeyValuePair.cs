namespace System.Collections.Generic
{
    /// <summary>
    /// Lets the key and value types be inferred from the arguments instead of being written out.
    /// </summary>
    public static class KeyValuePair
    {
        /// <summary>
        /// Create a new key/value pair.
        /// </summary>
        /// <typeparam name="TKey">The type of the key in the pair.</typeparam>
        /// <typeparam name="TValue">The type of the value in the pair.</typeparam>
        /// <param name="key">The key for the key/value pair.</param>
        /// <param name="value">The value for the key/value pair.</param>
        /// <returns>The newly created key/value pair.</returns>
        public static KeyValuePair<TKey, TValue> Create<TKey, TValue>( TKey key, TValue value )
        {
            return new KeyValuePair<TKey, TValue>( key: key, value: value );
        }
    }
}
