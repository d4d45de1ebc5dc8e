/*
 * Base for static-data elements that gives each instance an optional property bag mapping names to
 * objects. The bag is created on the first set, and the count, lookup and name listing treat a
 * missing bag as empty.
 */
using System;
using System.Collections.Generic;
using FenteDor.Forms.Core;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace FenteDor.Forms.StaticData
{
    public abstract class StaticDataElement
    {
        private Dictionary<string, object> _extendedProperties;

        public int ExtendedPropertyCount
        {
            get { return (_extendedProperties == null) ? 0 : _extendedProperties.Count; }
        }

        /// <summary>
        /// Uppercases with invariant culture rules, so the result does not depend on the current
        /// culture; null input throws.
        /// </summary>
        public static string NormalizeCase(string value)
        {
            return value.ToUpperInvariant();    
        }

        /// <summary>
        /// Keys use the default case-sensitive comparer. An existing name is overwritten, and null
        /// values are stored. A null or empty name throws ArgumentException, but only after the bag
        /// has been created.
        /// </summary>
        public void SetExtendedPropertyValue(string propertyName, object propertyValue)
        {
            if (_extendedProperties == null) { _extendedProperties = new Dictionary<string, object>(); }
            if (String.IsNullOrEmpty(propertyName)) { throw new ArgumentException("Invalid value for argument to SetExtendedPropertyValue", propertyName); }
            _extendedProperties[propertyName] = propertyValue;
        }

        /// <summary>
        /// Before anything has been set, this returns null without checking the name. A missing
        /// name and a stored null both return null.
        /// </summary>
        public Object GetExtendedPropertyValue(string propertyName)
        {
            if (_extendedProperties == null) { return null; }
            if (String.IsNullOrEmpty(propertyName)) { throw new ArgumentException("Invalid value for argument to GetExtendedPropertyValue", propertyName); }
            object value;
            _extendedProperties.TryGetValue(propertyName, out value);
            return value;
        }

        /// <summary>
        /// Returns a new list of the names, so later sets do not change it.
        /// </summary>
        public ICollection<string> GetExtendedAttributeNames()
        {
            if (_extendedProperties == null) { return new string[0]; }
            return new List<string>(_extendedProperties.Keys); 
        }

    }
}
