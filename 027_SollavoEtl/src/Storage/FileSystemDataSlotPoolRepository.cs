/*
 * File-system repository for data slot pools stored as XML files with the ".slotpoolx" extension.
 * All storage behavior comes from FileSystemPoolRepositoryBase.
 */
using System.IO;
using Sollavo.Etl.IO;
using Sollavo.Etl.IO.Xml;

namespace Sollavo.Etl.Storage
{
    public class FileSystemDataSlotPoolRepository :
        FileSystemPoolRepositoryBase<IDataSlotPool, DataSlot>
    {
        /// <summary>
        /// The default extension, together with the XML pool reader and writer.
        /// </summary>
        public FileSystemDataSlotPoolRepository(DirectoryInfo directoryRoot) :
            this(directoryRoot, ".slotpoolx", new XmlDataSlotPoolReader(), new XmlDataSlotPoolWriter())
        {
        }

        public FileSystemDataSlotPoolRepository(DirectoryInfo directoryRoot, string fileExtension,
            IPoolReader<IDataSlotPool> poolReader, IPoolWriter<IDataSlotPool> poolWriter)
            : base(directoryRoot, fileExtension, poolReader, poolWriter)
        {
        }
    }
}
