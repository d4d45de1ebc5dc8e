/*
 * Pool repository rooted at a directory; the base class gets a factory that builds a
 * ModuleDataSlotPoolRepository for each directory and name it is given.
 */
using System.IO;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Support.Kman.Data
{
    public class DataSlotPoolRepository : PoolRepositoryBase<IDataSlotPool>
    {
        public DataSlotPoolRepository(DirectoryInfo directoryRoot)
            : base(directoryRoot, (di, name) =>
            {
                return new ModuleDataSlotPoolRepository(di, name);
            })
        {
        }
    }
}
