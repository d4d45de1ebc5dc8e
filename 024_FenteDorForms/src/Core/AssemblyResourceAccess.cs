/*
 * Caches one resource reader per assembly name and serves named resources from an assembly's
 * "items" resource set, either as byte arrays or as in-memory streams. GetResourceAccess looks in
 * the shared cache first, where names match case-insensitively. On a miss it loads the assembly
 * under a lock, using an already loaded copy when AssemblyUtils finds one, and stores the new
 * accessor so later calls with that name reuse it.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.IO;
using FenteDor.Core;
using System.Reflection;
using System.Security;


namespace FenteDor.Forms.Core
{
    /// <summary>
    /// Manages access to assmeblies
    /// </summary>
    internal sealed class AssemblyResourceAccess
    {
        // Dictionary of assemblies static access instances
        static private Dictionary<String, AssemblyResourceAccess> _assemblies
            = new Dictionary<String, AssemblyResourceAccess>(System.StringComparer.InvariantCultureIgnoreCase);

        private ResourceManager _resMgr;

        public AssemblyResourceAccess(Assembly assembly)

        {
            // Every accessor looks up resources under the same base name "items"; only the
            // assembly it reads from differs.
            _resMgr = new ResourceManager("items", assembly);
        }

        private static AssemblyResourceAccess LoadAssembly(String assemblyName)
        {
            Assembly inMemoryAssembly = AssemblyUtils.GetAssembly(assemblyName, false);
            if (inMemoryAssembly == null)
                inMemoryAssembly = Assembly.Load(assemblyName);
            if (inMemoryAssembly == null)
                throw new FormEngineException("Unable to load assembly {0}", assemblyName);

            AssemblyResourceAccess resAccess = new AssemblyResourceAccess(inMemoryAssembly);
            // Assigning through the indexer instead of calling Add replaces an entry already
            // stored under this name rather than throwing.
            _assemblies[assemblyName] = resAccess;

            return resAccess;
        }
        public static AssemblyResourceAccess GetResourceAccess(String assemblyName)
        {
            AssemblyResourceAccess availAssembly = null;

            if (_assemblies.TryGetValue(assemblyName, out availAssembly))
                return availAssembly;

            AssemblyResourceAccess assembly;

            lock (_assemblies)
                assembly = LoadAssembly(assemblyName);

            return assembly;
        }

        //The method below will access the resource data:
        public Stream GetData(String resourceName)
        {
            byte[] data = (byte[])_resMgr.GetObject(resourceName);
            return new MemoryStream(data);
        }

        public byte[] GetBytes(String resourceName)
        {
            return (byte[])_resMgr.GetObject(resourceName);
        }
    }
}
