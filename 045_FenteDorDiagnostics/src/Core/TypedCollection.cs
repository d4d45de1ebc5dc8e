using System.Collections;

namespace FenteDor.Diagnostics.Core
{
    /// Provides the abstract base class for a strongly typed non-generic collection.    
    public abstract class TypedCollection : CollectionBase
    {
        /// Performs additional custom processes when inserting a new element into the CollectionBase instance.
        /// 
        /// The zero-based index at which to insert value.
        /// The new value of the element at index.
        protected override void OnInsert(int index, object value)
        {
            // CollectionBase runs OnValidate first, so an inserted value is type-checked twice and
            // must pass both.
            CheckType(value);
        }

        /// Performs additional custom processes when removing an element from the CollectionBase instance.
        /// 
        /// The zero-based index at which value can be found.
        /// The value of the element to remove from index.
        protected override void OnRemove(int index, object value)
        {
            // A wrong-typed value fails here with ArgumentException before the list is searched
            // for it.
            CheckType(value);
        }

        /// Performs additional custom processes when setting a value in the CollectionBase instance.
        /// 
        /// The zero-based index at which oldValue can be found.
        /// The value to replace with newValue.
        /// The new value of the element at index.
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Only the new value is checked, because the old one was already admitted when it was
            // stored.
            CheckType(newValue);
        }

        /// Performs additional custom processes when validating a value.
        /// 
        /// The object to validate.
        protected override void OnValidate(object value)
        {
            // Overriding replaces the base check that throws ArgumentNullException for null, so
            // null now reaches CheckType. CollectionBase calls this before Add, Insert, Remove and
            // the indexer set.
            CheckType(value);
        }

        /// Checks the type of being inserted, removed, set or validated value, and
        /// throws the corresponding exception in the case of mismatch.
        /// 
        /// 
        /// The value to be checked.
        /// 
        protected abstract void CheckType(object value);
    }
}
