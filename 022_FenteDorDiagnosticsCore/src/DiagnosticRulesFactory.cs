using System;
using System.Globalization;
using System.Reflection;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// Finds a rule class by the name in its DiagnosticRuleAttribute and creates an instance of it.
	/// </summary>
	sealed public class DiagnosticRulesFactory
	{
    /// <summary>
    /// Determines whether the specified attributes is one of passed diagnostics names.
    /// </summary>
    /// <param name="attributes">Attributes of loaded <see cref="DiagnosticRule"/> class.</param>
    /// <param name="name">The name of diagnostic to check.</param>
    private static bool IsOneOf( DiagnosticRuleAttribute[] attributes, string name )
    {
      foreach( DiagnosticRuleAttribute attribute in attributes )
      {
        // The comparison ignores case under the current culture, so the result may depend on the
        // thread's culture settings.
        if( attribute != null && String.Compare( attribute.Name, name, true, CultureInfo.CurrentCulture ) == 0 )
        {
          return true;
        }
      }
      return false;
    }

		/// <summary>
		/// Creates a <see cref="DiagnosticRule"/> object instance.
    /// </summary>
    /// <param name="assembly">Instance of <see cref="Assembly"/> containing the classes for the diagnostic rules.</param>
    /// <param name="name">Name of diagnostic to load.</param>
    /// <returns>New instance of <see cref="DiagnosticRule"/> object, if no one was loaded - <c>null</c> will be returned.</returns>
    public static DiagnosticRule CreateRule( Assembly assembly, string name )
		{
			// Null or empty names are rejected early, so callers get an ArgumentException instead
			// of a null result.
			if( name == null || name.Length == 0 )
			{
				throw new ArgumentException( "name" );
			}

			DiagnosticRule diagnostic = null;

			// GetTypes throws ReflectionTypeLoadException when any type in the assembly cannot be
			// loaded.
			Type[] types = assembly.GetTypes();

      foreach( Type type in types )
      {
        // A class may carry several names because the attribute allows multiple uses.
        DiagnosticRuleAttribute[] attributes = ( DiagnosticRuleAttribute[] )type.GetCustomAttributes( typeof( DiagnosticRuleAttribute ), true );

        if( IsOneOf( attributes, name ) )
        {
					// Only the first matching type is created. It needs a public parameterless
					// constructor and must derive from DiagnosticRule, or the cast throws.
					diagnostic = ( DiagnosticRule )Activator.CreateInstance( type );
          break;
        }
      }
      return diagnostic;
    }
  }
}
