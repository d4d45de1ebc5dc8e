using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Aldeno.ArchiveUtils
{
    /// <summary>
    /// Archive builder provides means to create the archive content, entry by entry.
    /// Public type.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped", Justification = "Dev. treats exceptions Ok for this abstract class.")]
    public abstract class ArchiveBuilder
    {
        #region Public methods

        /// <summary>
        /// Adds entry to archive.
        /// </summary>
        /// <param name="path">Entry path to put into dictionary. Consider keeping slashes suited for directory separator character of the target system.</param>
        /// <param name="data">Entry contents.</param>
        public abstract void Add(string path, Stream data);

        /// <summary>
        /// Finalize and close the builder.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Gets default archive extension.
        /// </summary>
        /// <value>Archive Extension</value>
        public abstract string DefaultExtension { get; }

        #endregion Public methods
    }
}
