using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
    /// Defines size, enumerators, and synchronization methods for all
    /// nongeneric collections.
    [ComVisible(true), Guid("800c2b64-b738-45ad-8727-061e850d79f1")]
    public interface IIntegerCollection : ICollection
    {
        /// Adds an item to the IList.
        /// 
        /// The System.Object to add to the System.Collections.IList.
        /// 
        /// The position into which the new element was inserted.
        int Add(int value);

        /// Removes all items from the IList.
        void Clear();

        /// <summary>
        /// COM callers get a getter only. IntegerCollection adds a setter for .NET callers.
        /// </summary>
        int this[int index]
        {
            get;
        }
    }
}
