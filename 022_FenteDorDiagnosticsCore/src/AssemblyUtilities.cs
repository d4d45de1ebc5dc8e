using System;
using System.Reflection;
using System.Globalization;

namespace FenteDor.Diagnostics.Core
{
  /// <summary>
  /// Provides static methods to work with an <see cref="Assembly"/>.
  /// </summary>
  public sealed class AssemblyUtilities
  {
    #region Private methods

    /// <summary>
    /// A private constructor keeps this class of static members from being instantiated.
    /// </summary>
    private AssemblyUtilities()
    {
    }

    /// <summary>
    /// Only searches assemblies already in the current AppDomain; it never loads anything.
    /// </summary>
    private static Assembly GetPreloadedAssembly( string name, bool isFullName )
    {
      Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

      if( isFullName )
      {
        foreach( Assembly assembly in loadedAssemblies )
        {
          // A full name must match exactly, including case, version, culture and public key token.
          if( assembly.FullName == name )
          {
            return assembly;
          }
        }
      }
      else
      {
        foreach( Assembly assembly in loadedAssemblies )
        {
          string asmPartName = assembly.GetName().Name;
          // Simple names are compared case-insensitively with the invariant culture, so results do
          // not vary with locale.
          if( String.Compare( asmPartName, name, true, CultureInfo.InvariantCulture ) == 0 )
          {
            return assembly;
          }
        }
      }
      return null;
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Calls a <see cref="AssemblyLoadEventHandler"/> method for each of pre-loaded assembly.
    /// </summary>
    /// <param name="handler">The <see cref="AssemblyLoadEventHandler"/> object to call.</param>
    public static void CallForLoadedAssemblies( AssemblyLoadEventHandler handler )
    {
      // The array is a snapshot; assemblies loaded while the handlers run are not visited.
      Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

      foreach( Assembly assembly in loadedAssemblies )
      {
        // The sender is null because no AppDomain event fired, so handlers must not rely on the
        // sender.
        handler( null, new AssemblyLoadEventArgs( assembly ) );
      }
    }
    #endregion

    /// <summary>
    /// Gets an <see cref="Assembly"/> object by name.
    /// </summary>
    /// <param name="name">Name of assembly.</param>
    /// <param name="isFullName">if set to <c>true</c> name treated as assembly full name, otherwise simple name.</param>
    /// <returns></returns>
    public static Assembly GetAssembly( string name, bool isFullName )
    {
      // An assembly already in the domain is reused, so Assembly.Load runs only as a fallback.
      Assembly assembly = GetPreloadedAssembly( name, isFullName );

      if( assembly == null )
      {
        // Load throws FileNotFoundException if the name cannot be resolved; null is never returned
        // here.
        assembly = Assembly.Load( name );
      }

      return assembly;
    }

    /// <summary>
    /// Determines whether an <see cref="Assembly"/> object with the specified name has been loaded into memory.
    /// </summary>
    /// <param name="name">Name of assembly.</param>
    /// <param name="isFullName">if set to <c>true</c> name treated as assembly full name, otherwise simple name.</param>
    /// <returns></returns>
    public static bool IsAssemblyLoaded( string name, bool isFullName )
    {
      return ( GetPreloadedAssembly( name, isFullName ) != null );
    }

    /// <summary>
    /// Determines whether an <see cref="Assembly"/> object with the specified name has been loaded into memory.
    /// </summary>
    /// <param name="name"><see cref="AssemblyName"/> struct, containing information about an assembly.</param>
    public static bool IsAssemblyLoaded( AssemblyName name )
    {
      // Uses the full-name path, so an exact match on version and key is required.
      return IsAssemblyLoaded( name.FullName, true );
    }
  }
}
