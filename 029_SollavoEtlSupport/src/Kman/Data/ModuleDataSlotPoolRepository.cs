/*
 * Exposes one data slot pool for a module directory, keyed by a single module prefix that defaults
 * to the directory name in upper case, e.g. "ab" becomes "AB".
 */
using System.IO;
using System.Collections.Generic;

namespace Sollavo.Etl.Support.Kman.Data
{
    public class ModuleDataSlotPoolRepository : ModulePoolRepository<IDataSlotPool>
    {
        private readonly string _modulePrefix;

	    public ModuleDataSlotPoolRepository(DirectoryInfo directoryRoot) : this(directoryRoot, directoryRoot.Name.ToUpper())
	    {
	    }
        public ModuleDataSlotPoolRepository(DirectoryInfo directoryRoot, string modulePrefix) : base(directoryRoot, modulePrefix)
        {
            _modulePrefix = modulePrefix;
        }

        public override IEnumerable<string> Keys
        {
            get { return EnumerableExtensions.Return(_modulePrefix); }
        }

        public override IDataSlotPool GetItem(string key)
        {
            // The match is ordinal and case-sensitive, so a key differing only in case yields
            // null.
            return key.Equals(_modulePrefix) ? PoolFactory.GetDataSlotPool() : null;
        }
    }
}
