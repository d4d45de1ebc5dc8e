using System;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
  /// Diagnostic rule attribute.
	/// </summary>
  [AttributeUsage( AttributeTargets.Assembly | AttributeTargets.Method | AttributeTargets.Class, Inherited = false, AllowMultiple = true )]
	public sealed class DiagnosticRuleAttribute : Attribute
  {
    /// <summary>
    /// The name is stored as given, even null or empty; CreateRule lookups compare it without
    /// regard to case.
    /// </summary>
    private string _name;

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticRuleAttribute"/> class.
		/// </summary>
		/// <param name="name">The name of diagnostic.</param>
		public DiagnosticRuleAttribute( string name )
    {
      _name = name;
    }

		/// <summary>
		/// Name of rule.
		/// </summary>
    public string Name
    {
      get { return _name; }
    }
  }
}
