using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
    /// <summary>
    /// Zip type implementation for ArchiveHandler interface.
    /// Public type.
    /// </summary>
    public class ArchiveHandlerZip : ArchiveHandler
    {
        #region Public methods

        /// <summary>
        /// Gets the extractor bound to specified memory stream.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <returns>ArchiveExtractor bound to archive.</returns>
        public override ArchiveEntryCollection GetExtractor(Stream archive)
        {
            // Nothing is read here. A null or unreadable stream only fails when the entries are
            // enumerated.
            ArchiveEntryCollection result = new ArchiveEntryCollectionZip();
            result.Archive = archive;
            return result;
        }

        /// <summary>
        /// Gets the builder bound to specified memory stream.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <returns>Builder bound to archive.</returns>
        public override ArchiveBuilder GetBuilder(Stream archive)
        {
            // Unlike GetExtractor, a null stream throws ArgumentNullException here at once.
            return new ArchiveBuilderZip(archive);
        }
        #endregion Public methods
    }
}
