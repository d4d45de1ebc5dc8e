using System;
using System.Globalization;

namespace FenteDor.Diagnostics.Core
{
    /// 
    /// Represents a strongly-typed collection of Int objects.
    /// 
    public class IntegerCollection : TypedCollection, IIntegerCollection
    {
        #region TypedCollection implementation

        /// <summary>
        /// TypedCollection calls this on insert, remove, set and validate, so every route into the
        /// list rejects non-int values with ArgumentException.
        /// </summary>
        protected override void CheckType(object value)
        {
            // Only a boxed int matches. A long or short is rejected even when its value fits.
            if (!(value is int))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "value must be of {0} type.", typeof(Int32).ToString()));
            }
        }

        #endregion

        /// <summary>
        /// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the underlying
        /// list.
        /// </summary>
        public int this[int index]
        {
            get
            {
                // Unboxes the stored value. Entries reach the list only after CheckType on insert
                // and set.
                return (int)List[index];
            }
            set
            {
                // Setting through List boxes the value and runs OnValidate and OnSet before the
                // element is replaced.
                List[index] = value;
            }
        }

        ///
        /// Copies the elements of the IntegerCollection to an Array, starting at a particular Array index.
        /// 
        /// The one-dimensional Array that is the destination of the elements copied from IntegerCollection. The Array must have zero-based indexing.
        /// A zero-based index in array at which copying begins.
        public void CopyTo(int[] array, int index)
        {
            ((System.Collections.ICollection)this).CopyTo(array, index);
        }

        ///
        /// Adds a Int to the end of the IntegerCollection.
        /// 
        /// The Int to be added to the end of the IntegerCollection.
        /// The index at which the value has been added.
        /// 
        ///     <para>The IntegerCollection is read-only.</para>
        ///     <para>-or-</para>
        ///     <para>The IntegerCollection has a fixed size.</para>
        /// 
        /// 
        public int Add(int value)
        {
            // Returns the index of the appended value, which equals Count before the add.
            return List.Add(value);
        }

        ///
        /// Returns the index of the first occurrence of a value in the IntegerCollection.
        /// 
        /// The Int to locate in the IntegerCollection.
        /// 
        /// The zero-based index of the first occurrence of Value in the entire IntegerCollection,
        /// if found; otherwise, -1.
        /// 
        public int IndexOf(int value)
        {
            // Compares boxed ints by value. With duplicates the first position wins, and -1 means
            // absent.
            return List.IndexOf(value);
        }

        ///
        /// Inserts a Int into the IntegerCollection at the specified index.
        /// 
        /// The zero-based index at which Value should be inserted.
        /// The Int to insert.
        /// 
        /// 
        /// 
        /// -or-
        /// index is equal to or greater than <see cref="IntegerCollection.Count"/>.
        /// 
        /// 
        ///     <para>The IntegerCollection is read-only.</para>
        ///     <para>-or-</para>
        ///     <para>The IntegerCollection has a fixed size.</para>
        /// 
        /// 
        public void Insert(int index, int value)
        {
            // An index equal to Count appends. A negative index or one beyond Count throws
            // ArgumentOutOfRangeException.
            List.Insert(index, value);
        }

        ///
        /// Removes the first occurrence of a specific Int from the IntegerCollection.
        /// 
        /// The Int value to remove from the IntegerCollection.
        /// 
        ///     <para>The IntegerCollection is read-only.</para>
        ///     <para>-or-</para>
        ///     <para>The IntegerCollection has a fixed size.</para>
        /// 
        /// 
        public void Remove(int value)
        {
            // Removes only the first occurrence. CollectionBase throws ArgumentException when the
            // value is absent, instead of returning false.
            List.Remove(value);
        }

        ///
        /// Determines whether a specfic Int value is in the IntegerCollection.
        /// 
        /// The Int value to locate in the IntegerCollection.
        /// 
        ///      true if value is found in the IntegerCollection; otherwise, false.
        /// 
        public bool Contains(int value)
        {
            return List.Contains(value);
        }
    }
}
