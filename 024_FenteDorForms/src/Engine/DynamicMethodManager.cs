using FenteDor.Forms.Core;
using System.Collections.Generic;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
  /// <summary>
  /// Resolves the function based on cookie and function key.
  /// </summary>
  internal sealed class DynamicMethodManager : IFunctionResolver
  {    
    //used to cache methods loaded via reflection from other modules
    static private FunctionTable _functionTable = new FunctionTable();
    /// <summary>
    /// One shared resolver. Its constructor loads the functions of every module already known.
    /// </summary>
    static private readonly IFunctionResolver _instance = new DynamicMethodManager();
    
    private DynamicMethodManager()
    {
      // this assembly may or may not have already been loaded by the
      // the .NET framework, depending on whether or not Forms
      // was the primary UI component.  This insures that we have 
      // the engine functions on the Forms assembly.
      AssemblyInitializer.Load();

      // Initialize the set of loaded functions from the set of Modules that claim to define some functions
      ICollection<PackageStaticData> allPackages = StaticDataManager.GetAllPackageStaticDataItems();
      // Subscribed before the loop, so modules loaded later add their functions through the event.
      StaticDataManager.ModuleStaticDataLoaded += HandleModuleStaticDataLoadedEvent;
      foreach (PackageStaticData package in allPackages)
      {
        ICollection<ModuleStaticData> modules = package.GetModules();
        foreach (ModuleStaticData module in modules)
        {
          LoadModuleMethods(module.AssemblyNames);
        }
      }
    }

    private static void LoadModuleMethods(IEnumerable<string> assemblyNames)
    {
      foreach (string assemblyName in assemblyNames)
      {
        //The CFForms.Download never has an assembly name.  It doesn't have functions.
        if (string.IsNullOrEmpty(assemblyName))
        {
          continue;
        }
        
        FunctionTable moduleFunctions = DynamicMethodLoader.LoadModuleMethods(assemblyName);
        // Empty tables are not merged.
        if (moduleFunctions.Count > 0)
        {
          _functionTable.Merge(moduleFunctions);
        }
      }
    }

    void HandleModuleStaticDataLoadedEvent(object sender, ModuleStaticDataLoadedEventArgs e)
    {
      LoadModuleMethods(e.StaticData.AssemblyNames);
    }

    #region IMethodResolver Members

    public static IFunctionResolver Resolver
    {
      get
      {
        return _instance;
      }
    }
    public Function GetFunction(byte[] functionKey)
    {
      // The key bytes are turned into the integer that indexes the shared table.
      int functionKeyInt = TelrolixConvert.ByteArrayToKey(functionKey);
      return _functionTable[functionKeyInt];
    }

    public void Clear()
    {
      // The table is static, so this clears the functions for every engine using the resolver.
      _functionTable.Clear();
    }

    #endregion

  }
}
