namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Uses reflection to automatically add all public static fields of
    /// type <c>TValue</c> to a dictionary whose key is extracted as a
    /// field of type <c>TKey</c> using a converter delegate.
    /// </summary>
    internal static class StaticFieldLookupGenerator
    {
        /// <summary>
        /// Uses reflection to automatically add all public static fields of
        /// type <c>TValue</c> to a dictionary whose key is extracted as a
        /// field of type <c>TKey</c> using a converter delegate.
        /// </summary>
        public static IDictionary<TKey, TValue> CreateLookup<TKey,
        	TValue>(System.Converter<TValue,TKey> converter,
        	IEqualityComparer<TKey> keyEqualityComparer)
        {
            // Without a comparer the dictionary uses the default equality for TKey, so string keys
            // are case-sensitive unless a comparer such as StringComparer.OrdinalIgnoreCase is
            // passed.
            Dictionary<TKey, TValue> lookup;
            if (keyEqualityComparer != null)
                lookup = new Dictionary<TKey, TValue>(keyEqualityComparer);
            else
                lookup = new Dictionary<TKey, TValue>();

			var type = typeof(TValue);
			
            // GetFields with no binding flags returns only public fields, static and instance,
            // including public static fields inherited from base classes.
            var fields = type.GetFields();

			if (fields.Length == 0)
				return lookup;

            // Loop through each field and add anything that's static and
            // matches the TValue type.
            foreach (FieldInfo field in fields)
            {
                // Skip all non-static fields
                if (!field.IsStatic)
                    continue;

                // Determine if the field matches TValue (or is derived from TValue), and skip it if not
                if (field.FieldType != type && !field.FieldType.IsSubclassOf(type))
                    continue;

                // Get the value of the static field
                TValue val = (TValue)field.GetValue(null);
                // Null static fields are skipped so the converter is never called on null.
                if (val == null)
                    continue;

                // Store the field value in the dictionary, using the converter to extract the key
                TKey key = converter(val);
                // The indexer replaces rather than throws, so when two fields yield the same key
                // the one enumerated later wins; field order from reflection is not guaranteed.
                lookup[key] = val;
            }

            return lookup;
		}

        /// <summary>
        /// Uses reflection to automatically add all public static fields of
        /// type <c>TValue</c> to a dictionary whose key is extracted as a
        /// field of type <c>TKey</c> using a converter delegate. Uses the
        /// default EqualityComparer for <c>TKey</c>.
        /// </summary>
        public static IDictionary<TKey, TValue> CreateLookup<TKey, TValue>(System.Converter<TValue, TKey> converter)
        {
            // Passing null selects the default comparer branch above.
            return CreateLookup<TKey, TValue>(converter, null);
        }
    }
}
