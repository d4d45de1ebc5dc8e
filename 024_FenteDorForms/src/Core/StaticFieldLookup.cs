/*
 * Builds a key-to-item lookup from the public static fields of the concrete subclass whose type is
 * that subclass itself. Subclasses supply the dictionary and the key for each item. GetItem falls
 * back to GetDefaultValue for unknown keys, and fields reach the dictionary only when
 * PopulateLookupDictionary is called.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace FenteDor.Forms.Core
{
    public abstract class StaticFieldLookup<TKey, TValue>
    {
        protected abstract Dictionary<TKey, TValue> GetLookupDictionary();
        protected abstract TKey GetLookupKey(TValue item);

		protected virtual TValue GetDefaultValue()
		{
			return default(TValue);
		}
		
		protected void PopulateLookupDictionary()
        {
            Dictionary<TKey, TValue> lookupDictionary = GetLookupDictionary();

            Type objType = this.GetType();

            // Add the discovered fields to the dictionary.
            FieldInfo[] fi = objType.GetFields();
            if (fi.Length == 0) return;
            foreach (FieldInfo currentField in fi)
            {
                if (currentField.IsStatic)
                {
                    // The test is exact type equality, so fields typed as a base or derived class
                    // are skipped.
                    bool isMe = (currentField.FieldType == objType);
                    if (isMe)
                    {
                        TValue v = (TValue)currentField.GetValue(null);
                        // Indexer assignment lets a later field with the same key replace an
                        // earlier one instead of throwing.
                        lookupDictionary[GetLookupKey(v)] = v;
                    }
                }
            }
        }
        
        protected TValue GetItem(TKey key)
        {
            TValue item;
            
            Dictionary<TKey, TValue> lookupDictionary = GetLookupDictionary();
            
            if (!lookupDictionary.TryGetValue(key, out item))
			{
				return GetDefaultValue();
			}
            return item;
        }
	}
    
}
