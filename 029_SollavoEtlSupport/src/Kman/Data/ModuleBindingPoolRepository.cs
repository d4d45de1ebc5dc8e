/*
 * Serves binding pools for one module, keyed by template name. Template information comes from the
 * module's efile XML, its template names form the key list, and each pool is built on first
 * request by the factory the base class creates from the module prefix. Built pools are kept in a
 * case-insensitive cache.
 */
namespace Sollavo.Etl.Support.Kman.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Sollavo.Core;
    using Sollavo.Core.Diagnostics;
    using Sollavo.Etl.Storage;

    public class ModuleBindingPoolRepository : ModulePoolRepository<IBindingPool>
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        private readonly SuperTemplateInformationCache _templateInformationCache;

        /// <summary>
        /// The prefix is the directory's own name upper-cased; a directory named abc gives prefix
        /// ABC.
        /// </summary>
        public ModuleBindingPoolRepository(DirectoryInfo directoryRoot)
            : this(directoryRoot, directoryRoot.Name.ToUpper())
        {
        }

        private readonly IDictionary<string, IBindingPool> _poolCache = new Dictionary<string, IBindingPool>(StringComparer.OrdinalIgnoreCase);

        public ModuleBindingPoolRepository(DirectoryInfo directoryRoot, string modulePrefix)
            : base(directoryRoot, modulePrefix)
        {
            // With prefix ABC this reads ABCefile.xml directly under the directory root.
            var filePath = Path.Combine(directoryRoot.FullName, "{0}efile.xml".FormatWith(modulePrefix));
            _templateInformationCache = new SuperTemplateInformationCache(new FileInfo(filePath));
        }

        public override IEnumerable<string> Keys
        {
            get
            {
                // Keys come from the template list rather than from the cache, so they include
                // pools not yet built.
                return _templateInformationCache.Templates.Select(ti => ti.Name);
            }
        }

        public override IBindingPool GetItem(string key)
        {
            // A cache hit returns the pool already built, so repeated requests share one instance.
            var cacheResult = _poolCache.TryFind(key);

            if (cacheResult.IsSuccess)
            {
                return cacheResult.Value;
            }

            var result = PoolFactory.GetBindingPool(_templateInformationCache, key);
            // The pool is stored under its own Name rather than the requested key, so a later
            // lookup hits only when the two match, ignoring case.
            _poolCache[result.Name] = result;
            return result;
        }

        public string Name
        {
            get { return ModuleName; }
        }
    }

    /// <summary>
    /// Holds the package and module names derived from the prefix and the factory that derived
    /// repositories use to build pools.
    /// </summary>
    public abstract class ModulePoolRepository<TPool> : ItemRepositoryBase<string, TPool>
    {
        private readonly string _packageName;
        private readonly string _moduleName;
        protected readonly ModulePoolFactory PoolFactory;

        protected ModulePoolRepository(DirectoryInfo directoryRoot, string modulePrefix)
        {
            _packageName = ExportUtils.ExtractPackage(modulePrefix).ShortName;
            _moduleName = ExportUtils.ExtractModuleName(modulePrefix);
            // The factory gets the root directory and both derived names, so subclasses need only
            // pass a template key.
            PoolFactory = new ModulePoolFactory(directoryRoot, _packageName, _moduleName);
        }

        protected string ModuleName
        {
            get
            {
                return _moduleName;
            }
        }

        protected string PackageName
        {
            get
            {
                return _packageName;
            }
        }
    }
}
