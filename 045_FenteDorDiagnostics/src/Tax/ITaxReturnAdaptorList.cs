using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Represents a list of Binder Return Adapters.
    /// </summary>
    [
        ComVisible(true),
        Guid("ce372d23-8270-4998-bc24-7b2a3f6d47f0")
    ]
    public interface ITaxReturnAdaptorList
    {
        /// <summary>
        /// Gets a count of 0 or higher of binder returns.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Adds a return and assigns it an index based on the number of other returns in the binder, and gives it a moduleId based on the index plus return kind prefix.
        /// </summary>
        void Add(ITaxReturnAdaptor item);

        /// <summary>
        /// Gets the item at the specified index, where 0 is the first item.
        /// </summary>
        ITaxReturnAdaptor this[int index] { get; }
    }
}
