using System;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.Backup.Forms.StoredFormset.Storage
{
    /// <summary>
    /// Identifies one backup of a form set. It carries the same Guid as the source, so FormsetId
    /// equality ignores Name and Version.
    /// </summary>
    public class FormsetBackupId : FormsetId
    {
        #region Constructor

        /// <summary>
        /// Version -1 marks an id that has no version.
        /// </summary>
        public FormsetBackupId(FormsetId id, String name)
            : this(id, name, -1)
        {
        }

        public FormsetBackupId(FormsetId id, String name, Int32 version)
            : base(id.Id)
        {
            Version = version;
            Name = name;
        }

        #endregion

        #region Interface

        public Int32 Version { get; private set; }
        public String Name { get; private set; }

        #endregion
    }
}
