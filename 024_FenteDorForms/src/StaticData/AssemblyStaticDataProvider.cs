/*
 * Reads a module's data stream from a resource assembly. The assembly name is the module's full
 * name with ".dll" removed, the accessor comes from the shared cache, and the resource name is the
 * module name followed by ".module".
 */
using System;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.StaticData
{
    internal sealed class AssemblyStaticDataProvider : MarshalByRefObject, IStaticDataProvider
    {
        public AssemblyStaticDataProvider() { }

        static private String GetModuleDataAssemblyName(String packageName, String moduleName)
        {
            return ModuleDescriptor.GetFullName(packageName, moduleName).Replace(".dll", String.Empty);
        }

        public System.IO.Stream GetModuleData(String packageName, String moduleName)
        {
            String asmName = GetModuleDataAssemblyName(packageName, moduleName);

            AssemblyResourceAccess accessor = AssemblyResourceAccess.GetResourceAccess(asmName);

            return accessor.GetData(moduleName + ".module");
        }
    }
}
