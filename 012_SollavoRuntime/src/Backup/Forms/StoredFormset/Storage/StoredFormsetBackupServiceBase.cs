using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.StoredFormset;

namespace Sollavo.Runtime.Backup.Forms.StoredFormset.Storage
{


    /// <summary>
    /// Stored formset backup service base.
    /// </summary>
    public abstract class StoredFormsetBackupServiceBase : BackupServiceBase<IFormsetDescriptor, FormsetId, Variant>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="StoredFormsetBackupServiceBase" /> class.
        /// </summary>
        /// <param name="id">The id.</param>
        protected StoredFormsetBackupServiceBase(Variant id) : base(id)
        {
        }

        /// <summary>
        /// Gets or sets the item repository.
        /// </summary>
        /// <value>
        /// The item repository.
        /// </value>
        public IStoredFormsetRepository ItemRepository { get; set; }

        /// <summary>
        /// Gets or sets the backup item repository.
        /// </summary>
        /// <value>
        /// The backup item repository.
        /// </value>
        public IStoredFormsetRepository BackupItemRepository { get; set; }
    }
}
