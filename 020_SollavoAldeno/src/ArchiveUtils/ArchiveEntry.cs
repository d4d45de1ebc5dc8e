using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Aldeno.ArchiveUtils
{
    /// <summary>
    /// Archive entry provides to read the archive entry.
    /// Public type.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped", Justification = "Dev. treats exceptions Ok for this abstract class.")]
    public abstract class ArchiveEntry
    {
        #region Protected members

        /// <summary>
        /// Gets the entry name. If not a directory, may include directory names and relative path too.
        /// </summary>
        /// <value>The name.</value>
        public abstract string Name { get; }

        /// <summary>
        /// Determines whether the entry is directory.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is directory; otherwise, <c>false</c>.
        /// </value>
        public abstract bool IsDirectory { get; }

        #endregion Protected members

        #region Public methods

        /// <summary>
        /// Reads the the entry content to specified stream.
        /// </summary>
        /// <param name="output">The output.</param>
        /// <returns>Total read bytes count.</returns>
        public abstract long Read(Stream output);

        #endregion Public methods
    }
}
