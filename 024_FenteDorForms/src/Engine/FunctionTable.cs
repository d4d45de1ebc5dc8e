using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// This class is an encapsulation of a collection of <see cref="Function"/>s.
    /// </summary>
    /// <remarks>
    /// Although it CAN be used anywhere where <see cref="Function"/>s are required, this 
    /// class was created with the intention of being used by the engine to store 
    /// <i>run-time-routines</i>.  It also has many methods that make it specialized in
    /// storing <i>run-time-routines</i>.
    /// </remarks>
    internal class FunctionTable : MarshalByRefObject, IEnumerable<Function>
    {
        /// <summary>
        /// The table is keyed by a combined scope id and index, not by function name. Two functions
        /// collide only when both of those parts match.
        /// </summary>
        private Dictionary<int, Function> _functions = new Dictionary<int,Function>(_tableCapacity);
        /// <summary>
        /// This is only the starting capacity of the dictionary. The table still grows past 128
        /// entries.
        /// </summary>
        private static int _tableCapacity = 128;

        /// <summary>
        /// Gets the number of <see cref="Function"/>s that this collection has.
        /// </summary>
        public int Count
        {
            get
            {
                return _functions.Count;
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="Function"/> at the given index.
        /// </summary>
        /// <exception cref="IndexOutOfRangeException">
        /// The index is out of range.
        /// </exception>
        public Function this[int index]
        {
            get
            {
                Function function = null;
                // An unknown key gives null rather than an exception. When the key is missing,
                // TryGetValue leaves the out value at default.
                _functions.TryGetValue(index, out function);
                return function;
            }
            set
            {
                // The setter adds an entry and never replaces one. Assigning to a key that is
                // already present throws ArgumentException from Dictionary.Add.
                _functions.Add(index, value);
            }
        }

        /// <summary>
        /// Removes all items from this collection.
        /// </summary>
        public void Clear()
        {
            _functions.Clear();
        }

        /// <summary>
        /// Adds the given <see cref="Function"/> to this collection.
        /// </summary>
        /// <param name="function">the <see cref="Function"/> to be added to this collection</param>
        /// <exception cref="ArgumentException">
        /// Takes place when trying to add a <see cref="Function"/> with the same <see cref="Function.Name"/> 
        /// as an already existing <see cref="Function"/> but with different <see cref="Function.Index"/>.
        /// </exception>
        public void Add(Function function)
        {
            // Both parts are cast to short, so a scope id or index outside the Int16 range is
            // truncated before the key is built. Two different functions can then share a key.
            short[] keyArray = {(short) function.ScopeId, (short) function.Index};
            int key = TelrolixConvert.Int16ArrayToKey(keyArray);

            Function existingFunction = null;
            if (_functions.TryGetValue(key, out existingFunction))
            {
                // If the same key arrives again with the same name, ignoring case, it is ignored
                // silently. The first function stays in the table, so merging a table twice is
                // harmless.
                if (String.Compare(function.Name, existingFunction.Name, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    throw new ArgumentException(String.Format(System.Globalization.CultureInfo.InvariantCulture, "Error adding function [{0}] with same key [{1}] as existing function [{2}]", function.Name, key, existingFunction.Name));
                }
            }
            else
            {
                _functions.Add(key, function);                
            }
        }

        /// <summary>
        /// Merges the <see cref="Function"/> in the given table with this table.
        /// </summary>
        /// <param name="functionTable">a function table to be merged</param>
        public void Merge(FunctionTable functionTable)
        {
            // The merge stops at the first conflicting key, because Add throws there. Any
            // functions added before that point stay in this table.
            foreach (Function function in functionTable)
            {
                Add(function);
            }
        }

        /// <summary>
        /// Adds all functions from the given type.
        /// </summary>
        /// <param name="type">
        /// The type that contains functions with <see cref="UelMethodInfoAttribute"/> attributes.
        /// </param>
        public void AddAllFromType(int scopeId, Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type", "A non-null type is containing Runtime routine attributes is required.");
            }

            // Only static methods are scanned, both public and non-public. Instance methods are
            // never registered, even when they carry the attribute.
            MethodInfo[] methodInfos = 
                type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            object[] customAttributes;
            foreach (MethodInfo methodInfo in methodInfos)
            {
                customAttributes = 
                    methodInfo.GetCustomAttributes(typeof(UelMethodInfoAttribute), true);
                
                if (customAttributes.Length == 0)
                    continue;                
                
                // A method that carries several attributes is registered once per attribute id.
                // Each registration gets the same method name and the same MethodInfo.
                for (int i = 0; i < customAttributes.Length; i++)
                {
                    int index = ((UelMethodInfoAttribute) customAttributes[i]).Id;
                    
                    Add(new Function(methodInfo.Name, scopeId, index, methodInfo));
                }
            }
        }

        #region IEnumerable<Function> Members

        /// <summary>
        /// Functions are enumerated in dictionary order, which is not guaranteed to follow key or
        /// insertion order.
        /// </summary>
        public IEnumerator<Function> GetEnumerator()
        {
            foreach (var function in _functions.Values)
            {
                yield return function;
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (var function in _functions.Values)
            {
                yield return function;
            }
        }

        #endregion
    }
}
