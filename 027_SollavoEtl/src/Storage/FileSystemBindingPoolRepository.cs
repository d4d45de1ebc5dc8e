using System.IO;
using Sollavo.Etl.IO;
using Sollavo.Etl.IO.Xml;

namespace Sollavo.Etl.Storage
{
    /// <summary>
    /// Binding pools stored one to a file (key plus extension) in the root folder.
    /// </summary>
    public class FileSystemBindingPoolRepository : FileSystemPoolRepositoryBase<IBindingPool, Binding>
    {
        /// <summary>
        /// Both sides of each binding are read and written in the slot's default text form.
        /// </summary>
        public FileSystemBindingPoolRepository(DirectoryInfo directoryRoot, string fileExtension)
            : this(directoryRoot, fileExtension, new XmlBindingPoolReader(DataSlot.DefaultParser, DataSlot.DefaultParser), new XmlBindingPoolWriter())
        {
        }

        public FileSystemBindingPoolRepository(DirectoryInfo directoryRoot, string fileExtension,
            IPoolReader<IBindingPool> poolReader, IPoolWriter<IBindingPool> poolWriter)
            : base(directoryRoot, fileExtension, poolReader, poolWriter)
        {
        }
    }
}
