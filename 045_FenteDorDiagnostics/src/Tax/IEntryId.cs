using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    ///
    /// Represents an object that holds identifiers for a single entry, that is, Reference, Form and copy and Entry and copy.
    /// 
    [ComVisible(true), Guid("18ebfcf8-94df-4562-812d-3df37015b3b9")]
    public interface IEntryId
    {
        ///
        /// Gets the Element reference of the entry.
        /// 
        string ElementReference { get; }

        ///
        /// Gets the name of the entry.
        /// 
        /// <example>"G13-1"</example>
        string Name { get; }

        ///
        /// Gets the repetition number of the entry.
        /// 
        int Copy { get; }
    }
}
