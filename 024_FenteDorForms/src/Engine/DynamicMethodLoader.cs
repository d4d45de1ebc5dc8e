using System;
using System.Globalization;
using System.Reflection;
using FenteDor.Forms.Core.Code;

namespace FenteDor.Forms.Engine
{
  internal static class DynamicMethodLoader
  {
    private static Assembly ResolveAssembly(string assemblyName)
    {
      Assembly assembly = null;
      //use the already loaded assembly if we find it
      foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
      {
        // Matches the simple name, ignoring case, and returns the first loaded match. Only if none
        // is loaded does it call Assembly.Load.
        if (string.Compare(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase) == 0)
        {
          return a;
        }
      }
      assembly = Assembly.Load(assemblyName);
      return assembly;
    }

    /// <summary>
    /// Loads methods from a specific assembly into a function table.
    /// </summary>
    /// <param name="assemblyName"></param>
    public static FunctionTable LoadModuleMethods(string assemblyName)
    {
      FunctionTable moduleFunctions = new FunctionTable();
      Assembly moduleRuntimeAssembly = ResolveAssembly(assemblyName);
      if (null == moduleRuntimeAssembly)
      {
        throw new ArgumentNullException(string.Format(CultureInfo.InvariantCulture, "LoadModuleMethods:  Unable to find {0}.", assemblyName));
      }

      // Gather all the UelRuntimeProvider attribute instances on this assembly
      // NOTE: by design, we don't support non-attributed actions
      // .. reflection was too expensive a mechanism to be able to find UI-related attributes
      //    across all types (we were paying for each type, regardless of whether or not that type had the interface)
      UelRuntimeProviderAttribute[] providers = (UelRuntimeProviderAttribute[])moduleRuntimeAssembly.GetCustomAttributes(typeof(UelRuntimeProviderAttribute), false);

      // Cache each UEL engine function associated with each attribute
      foreach (UelRuntimeProviderAttribute provider in providers)
      {
        // Only assembly-level UelRuntimeProvider attributes are read. Each one adds every function
        // of its type under its scope.
        moduleFunctions.AddAllFromType(provider.Scope, provider.Type);
      }

      return moduleFunctions;
    }
  }
}
