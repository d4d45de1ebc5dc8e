using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Aldeno.ArchiveUtils
{
    /// <summary>
    /// Archive handler provides factory methods to obtain the zip type specific objects to operate with archives of the zip type.
    /// Public type.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped", Justification = "Dev. treats exceptions Ok for this abstract class.")]
    public abstract class ArchiveHandler
    {
        #region Public methods

        /// <summary>
        /// Gets the extractor bound to specified memory stream.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <returns>ArchiveExtractor bound to archive.</returns>
        public abstract ArchiveEntryCollection GetExtractor(Stream archive);

        /// <summary>
        /// Gets the builder bound to specified memory stream.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <returns>Builder bound to archive.</returns>
        public abstract ArchiveBuilder GetBuilder(Stream archive);

        #endregion Public methods
    }
}
