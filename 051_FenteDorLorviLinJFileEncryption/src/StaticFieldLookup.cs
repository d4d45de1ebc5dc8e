using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace FenteDor.LorviLin.JFileEncryption
{
    [ComVisible(false)]
    [Guid("40142871-E9D8-4B0D-9089-DDFE6E99DE1C")]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class StaticFieldLookup<TKey, TValue>
    {
        /// <summary>
        /// Get the dictionary that is used to lookup inheritting class fields.
        /// </summary>
        /// <returns>A <see cref="System.Collections.Generic.Dictionary{TKey, TValue}"/> that will be used to look up class values.</returns>
        /// <remarks>
        /// The dictionary could be stored in a static field on the class, or in any other form as determined
        /// by the implementing class. This method is simply used to provide the dictionary object.
        /// </remarks>
        protected abstract Dictionary<TKey, TValue> GetLookupDictionary();
        /// <summary>
        /// Get the dictionary key for a given value.
        /// </summary>
        /// <param name="item">The item whose key is being retreived.</param>
        /// <returns>The key used in the lookup dictionary to reference the specified <paramref name="item"/>.</returns>
        protected abstract TKey GetLookupKey(TValue item);

        /// <summary>
        /// Get a default value to return from the lookup dictionary when a suitable dictionary entry can't be found.
        /// </summary>
        /// <returns><i>Optional</i>. A value to return when an entry is not found in the lookup dictionary. The default
        /// implementation returns the default value for the type.</returns>
        protected virtual TValue GetDefaultValue()
        {
            return default(TValue);
        }

        /// <summary>
        /// Get the fields from the inheritting class to populate the lookup dictionary.
        /// </summary>
        /// <remarks>
        /// A Static field should be found in the inheritting class for every lookup value. This can be used
        /// to get the value with out knowing the names of the fields.
        /// </remarks>
        protected void PopulateLookupDictionary()
        {
            var lut = GetLookupDictionary();
            Type t = GetType();
            // GetFields returns public fields only; private or protected static values are never
            // added.
            var fi = t.GetFields();
            if (fi.Length == 0)
            {
                return;
            }
            foreach (FieldInfo f in fi)
            {
                if (f.IsStatic == false)
                {
                    continue;
                }
                // The field type must equal the subclass exactly; fields of other types are
                // skipped.
                if (f.FieldType == t)
                {
                    var item = (TValue) f.GetValue(null);
                    // Assignment by key overwrites, so two fields with the same key, such as an
                    // alias, keep the last one found without throwing. A null field value makes
                    // GetLookupKey throw.
                    lut[GetLookupKey(item)] = item;
                }
            }
        }

        /// <summary>
        /// Lookup a value in the dictionary.
        /// </summary>
        /// <param name="key">The key for the item in the dictionary.</param>
        /// <returns>The object identified by the key, or the object provided by <see cref="M:GetDefaultValue"/> if there's
        /// no value for the key.</returns>
        protected TValue GetItem(TKey key)
        {
            TValue value;
            // A missing key returns GetDefaultValue instead of throwing.
            if (GetLookupDictionary().TryGetValue(key, out value) == false)
            {
                return GetDefaultValue();
            }
            return value;
        }
    }
}
