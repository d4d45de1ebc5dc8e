using System.Collections.Generic;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Collections;

namespace Sollavo.Aldeno.ArchiveUtils
{
    /// <summary>
    /// Archive collection is container to operate with archive entries.
    /// Public type.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped", Justification = "Dev. treats exceptions Ok for this abstract class.")]
    public abstract class ArchiveEntryCollection: IEnumerable<ArchiveEntry>
    {
        #region Private members

        /// <summary>
        /// Holds the caller's stream as given. It is never copied or checked here, so it must stay
        /// open, readable and seekable for as long as entries are enumerated.
        /// </summary>
        private Stream _archive;
        #endregion Private members

        #region Protected members

        /// <summary>
        /// Gets or sets the backing storage stream. This stream is usually of type FileStream, keeping
        /// the archive zip file on your local file system.
        /// </summary>
        /// <value>The archive.</value>
        public Stream Archive
        {
            get { return _archive; }
            set { _archive = value; }
        }

        #endregion Protected members

        #region Public methods

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.</returns>
        public abstract IEnumerator<ArchiveEntry> GetEnumerator();

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the typed enumerator, so non-generic callers see the same entries in the
            // same order.
            return GetEnumerator();
        }

        #endregion Public methods
    }
}
