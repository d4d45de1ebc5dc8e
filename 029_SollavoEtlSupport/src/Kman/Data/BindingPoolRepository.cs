/*
 * Serves binding pools by scanning the root's subdirectories, each wrapped in a module binding
 * repository.
 */
using System.IO;

namespace Sollavo.Etl.Support.Kman.Data
{
	public class BindingPoolRepository : PoolRepositoryBase<IBindingPool>{
		public BindingPoolRepository(DirectoryInfo directoryRoot) : base(directoryRoot, (di,name) => new ModuleBindingPoolRepository(di, name)) { }
	}
}
