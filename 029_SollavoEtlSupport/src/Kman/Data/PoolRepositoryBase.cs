/*
 * Maps pool keys to child repositories built from the root's subdirectories, one per directory, by
 * calling the factory with the directory and its name. Lookups are forwarded to the child that
 * owns the key. The scan runs once, on the first Keys or GetItem call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Support.Kman.Data
{
	public abstract class PoolRepositoryBase<TPool> : ItemRepositoryBase<string, TPool>
	{
		private readonly DirectoryInfo _directoryRoot;
		private readonly Func<DirectoryInfo, string, IItemRepository<string, TPool>> _childRepoFactory;
		/// <summary>
		/// Key matching ignores case; when two children report the same key, the one scanned later
		/// replaces the earlier.
		/// </summary>
		private readonly IDictionary<string, IItemRepository<string, TPool>> _childRepos = new Dictionary<string, IItemRepository<string, TPool>>(StringComparer.OrdinalIgnoreCase);
		private bool _stale = true;

		protected PoolRepositoryBase(DirectoryInfo directoryRoot, Func<DirectoryInfo,string,IItemRepository<string,TPool>> childRepoFactory)
		{
			_directoryRoot = directoryRoot;
			_childRepoFactory = childRepoFactory;
		}

		public override IEnumerable<string> Keys
		{
			get
			{
				Rebuild();
				return _childRepos.Keys;
			}
		}

		public override TPool GetItem(string key)
		{
			Rebuild();
			var pool = _childRepos.TryFind(key);
			if (pool.IsSuccess) return pool.Value.GetItem(key);
			// An unknown key gives default(TPool), which is null for reference pools.
			return default(TPool);
		}

		private void Rebuild()
		{
			if (!_stale) return;
			ScanDirectoriesAndCreateModuleRepos();
			// The flag is cleared only after a scan finishes, so a failing scan is retried on the
			// next call, while directories added after a successful scan are never seen.
			_stale = false;
		}

		private void ScanDirectoriesAndCreateModuleRepos()
		{
			var modulePools = _directoryRoot.GetDirectories().Select(dir => _childRepoFactory(dir, dir.Name));
			foreach (var modulePool in modulePools)
			{
				foreach (var key in modulePool.Keys)
				{
					_childRepos[key] = modulePool;
				}
			}
		}
	}
}
