using System.Collections;
using System.Collections.ObjectModel;

namespace FenteDor.Diagnostics.Core
{
    /// Represents a collection of diagnostic entries.
    public sealed class DiagnosticMessageCollection : Collection<IDiagnosticMessage>
    {
        #region Constructors

        /// Initializes new instance of DiagnosticMessageCollection class.
        public DiagnosticMessageCollection()
        { }

        /// Initializes new instance of DiagnosticMessageCollection class. This instance is populated from existing DiagnosticMessage items.
        public DiagnosticMessageCollection(IEnumerable items)
        {
            // foreach casts each element, so an element that is not an IDiagnosticMessage throws
            // InvalidCastException before any later element is added.
            foreach (IDiagnosticMessage item in items)
            {
                Add(item);
            }
        }

        #endregion
    }
}
