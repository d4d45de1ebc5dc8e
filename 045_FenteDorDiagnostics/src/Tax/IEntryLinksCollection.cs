using System.Collections;
using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    ///
    /// Represents a collection of IEntryLink items.
    /// 
    /// 
    /// Provides methods for accessing and using objects implementing ICollection interface.
    /// 
    [ComVisible(true), Guid("ab3d0ec5-12eb-4395-8d24-b88ed1656711")]
    public interface IEntryLinksCollection : ICollection
    {
        ///
        /// Method that adds an IEntryLink item to the collection.
        /// 
        /// The value.
        /// Returns the index of the item in the collection.
        int Add(IEntryLink value);

        ///
        /// Method that adds a tax return entry to the collection.
        /// 
        /// Entry reference.
        /// Name of the module that entry belongs to.
        /// Name of the form that entry belongs to.
        /// Repetition number of the form.
        /// Name of the entry.
        /// Repetition number of the entry.
        ///Returns the index of the item in the collection.
        /// 
        /// <example>
        ///<code>
        /// int Add("v100:part3:sch_b[0]:l0010",
        ///          "Part3",
        ///          "Schedule B (All)",
        ///         0,
        ///         "L0010",
        ///          0);
        /// </code>
        /// </example>
        ///
        int Add(string elementReference, string moduleName, string formName, int formCopy,
                   string entryName, int entryCopy);

         /// Gets the element with the specified index in the list.
        IEntryLink this[int index] { get; }
   }
}
