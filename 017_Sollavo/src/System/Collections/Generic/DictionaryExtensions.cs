namespace System.Collections.Generic
{
    using System;
    using Sollavo.Core;

    /// <summary>
    /// Extension helpers for dictionaries; every method here changes or reads the dictionary passed
    /// in and returns that same instance or a value from it.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Add key/value pairs to a dictionary.
        /// </summary>
        /// <param name="dictionary">The dictionary to add key/value pairs to.</param>
        /// <param name="items">The key/value pairs to add to the dictionary.</param>
        /// <returns>The dictionary with the key/value pairs added.</returns>
        public static IDictionary<TKey,TValue> AddRange<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, IDictionary<TKey,TValue> items )
        {
            if (dictionary is null) throw new ArgumentNullException("dictionary");

            // A null items argument throws when enumerated, after the dictionary check. Add throws
            // on a duplicate key, and pairs copied before the duplicate stay in the dictionary.
            foreach (var pair in items)
            {
                dictionary.Add( key: pair.Key, value: pair.Value );
            }

            return dictionary;
        }

        public static IDictionary<TKey,TValue> AddRange<TKey,TValue>(
            this IDictionary<TKey,TValue> dictionary,
            IEnumerable<TValue> items,
            Func<TValue,TKey> keyExtractor )
        {
            if (dictionary is null) throw new ArgumentNullException("dictionary");

            // The key extractor is called twice for each item, so an extractor with side effects
            // or a changing result sees both calls; the key added is the second result.
            foreach (var item in items)
            {
                keyExtractor( item );
                // Add throws on a duplicate key, leaving items that were added earlier in place.
                dictionary.Add( keyExtractor(item), item );
            }

            return dictionary;
        }

        /// <summary>
        /// Retrieve the existing dictionary item matching the value (if it exists). Otherwise add the specified key/value pair.
        /// </summary>
        /// <param name="dictionary">The collection to operate on.</param>
        /// <param name="key">The key whose value to retrieve.</param>
        /// <param name="newValue">The value to add in the case the key does not exist in the dictionary.</param>
        /// <returns>The retrieved or newly added dictionary value.</returns>
        [Obsolete( "Use GetOrAdd() instead to be consistent with new .NET 4 BCL methods." )]
        public static TValue EnsureGetItem<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key, TValue newValue )
        {
            return dictionary.GetOrAdd( key: key, valueSource: () => newValue );
        }

        /// <summary>
        /// Retrieve the existing dictionary item (if it exists). Otherwise add a new instance using it's default parameterless constructor.
        /// </summary>
        /// <param name="dictionary">The dictionary to operate on.</param>
        /// <param name="key">The key to retrieve the value for.</param>
        /// <returns>The retrieved, or created dictionary value.</returns>
        [Obsolete( "Use GetOrAdd() instead to be consistent with new .NET 4 BCL methods." )]
        public static TValue EnsureGetItem<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key )
            where TValue : new()
        {
            return dictionary.GetOrAdd( key, valueSource: () => new TValue() );
        }

        [Obsolete( "Use GetOrAdd() instead to be consistent with new .NET 4 BCL methods." )]
        public static TValue EnsureGetItem<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key, Func<TValue> factory )
        {
            return dictionary.GetOrAdd( key, factory );
        }


        /// <summary>
        /// Creates the value with its parameterless constructor only when the key is missing; an
        /// existing value, even null, is returned as is.
        /// </summary>
        public static TValue GetOrAdd<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key )
            where TValue : new()
        {
            return dictionary.GetOrAdd( key, valueSource: () => new TValue() );
        }

        /// <summary>
        /// A missing key is added with the type's default (null for a class) and that is returned,
        /// so a lookup of a neighbour that isn't there gives null.
        /// </summary>
        public static TValue GetOrAddDefault<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key )
        {
            return dictionary.GetOrAdd( key, valueSource: () => default(TValue) );
        }

        /// <summary>
        /// The value is stored only when the key is missing; otherwise the existing value wins and
        /// the argument is ignored.
        /// </summary>
        public static TValue GetOrAdd<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key, TValue value )
        {
            return dictionary.GetOrAdd( key, valueSource: () => value );
        }

        /// <summary>
        /// Gets the value associated with the specified key. If it does not exist, it is created with the specified factory function.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="valueSource">The factory value source function if the key does not have an existing value.</param>
        /// <returns>The value.</returns>
        public static TValue GetOrAdd<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key, Func<TKey,TValue> valueSource )
        {
            if (dictionary is null) throw new ArgumentNullException("dictionary");
            if (valueSource is null) throw new ArgumentNullException("valueSource");

            // A key present with a null or default value counts as existing, so the factory is not
            // called for it.
            var exists = dictionary.TryGetValue( key, out var outValue );
            if (!exists)
            {
                // The factory runs only on a miss. If it throws, nothing is stored and the
                // exception propagates.
                outValue = valueSource( key );
                // The indexer is used rather than Add, so a key inserted by the factory itself is
                // overwritten instead of throwing.
                dictionary[key] = outValue;
            }

            return outValue;
        }

        /// <summary>
        /// Gets the value associated with the specified key. If it does not exist, it is created with the specified value source function.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="valueSource">The value source function if the key does not have an existing value.</param>
        /// <returns>The value.</returns>
        public static TValue GetOrAdd<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key, Func<TValue> valueSource )
        {
            if (dictionary is null) throw new ArgumentNullException("dictionary");
            if (valueSource is null) throw new ArgumentNullException("valueSource");

            // Same lookup-then-store rule as the key-aware overload, without passing the key to
            // the factory.
            var exists = dictionary.TryGetValue( key, out var outValue );
            if (!exists)
            {
                outValue = valueSource();
                dictionary[key] = outValue;
            }

            return outValue;
        }

        /// <summary>
        /// Try to get the value associated with the specified key from the collection.
        /// </summary>
        /// <param name="dictionary">The dictionary to search.</param>
        /// <param name="key">They key to search for.</param>
        /// <returns>A succeeded or failed result containing the retrieved value, or the default TValue value.</returns>
        [Obsolete( "Use TryFind() instead." )]
        public static Result<TValue> GetValueAsResult<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key )
        {
            return dictionary.TryFind( key );
        }

        /// <summary>
        /// Try to find the value associated with the specified key from the collection.
        /// </summary>
        /// <param name="dictionary">The dictionary to search.</param>
        /// <param name="key">They key to search for.</param>
        /// <returns>A succeeded or failed result containing the retrieved value, or the default TValue value.</returns>
        public static Result<TValue> TryFind<TKey,TValue>( this IDictionary<TKey,TValue> dictionary, TKey key )
        {
            if (dictionary is null) throw new ArgumentNullException("dictionary");

            // A missing key gives a failed result with an empty message and does not add anything
            // to the dictionary.
            var exists = dictionary.TryGetValue( key, out var outValue );
            if (!exists)
            {
                // Proceeding with default when Result failed is bad practice.
                // We can not just decide to add the item without knowing how to instantiate it.
                return Result.Failure<TValue>( string.Empty );
            }

            return Result.Success<TValue>( outValue );
        }
    }
}
