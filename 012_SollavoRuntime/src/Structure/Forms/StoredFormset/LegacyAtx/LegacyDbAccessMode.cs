namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
    /// <summary>
    /// The ways in which clients can interact with legacy .ATX files.
    /// </summary>
    public enum LegacyDbAccessMode
    {
        /// <summary>
        /// The default, which should be used when reading only.
        /// </summary>
        ReadOnly = 0,

        /// <summary>
        /// Acquires (and holds for the duration of the <see cref="LegacyDatabaseAccessorDisposable"/>)
        /// acquires a lock on the database.
        /// </summary>
        Exclusive = 1,

        /// <summary>
        /// Untested implementation copies the database to the current user's profile folder
        /// to allow it to be edited without affecting the underlying format version backup;
        /// recommended largely because of a risk that the ADO DB will do a commit on data
        /// without our knowledge.
        /// </summary>
        CopyLocal = 2,
    }
}
