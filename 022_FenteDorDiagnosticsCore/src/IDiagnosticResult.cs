using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
  /// COM-visible interface for work with diagnostic result.
	/// </summary>
  [ComVisible( true ), Guid( "CD727734-AAF8-4258-BEDF-A3EF783C818A" )]
	public interface IDiagnosticResult
	{
		/// <summary>
		/// Gets the unique Id of this result.
		/// </summary>
		int Id{ get; }
		/// <summary>
		/// Belonging to which result group this diagnostic belongs.
		/// </summary>
		/// <value>The group id.</value>
		int GroupId{ get; }
		/// <summary>
		/// Gets the kind of the diagnostic result.
		/// </summary>
		ResultType Type { get; }
		
    /// <summary>
    /// Gets the diagnostic link.
		/// </summary>
    IDiagnosticLink Link { get; }
		/// <summary>
		/// Gets the result message.
		/// </summary>
		string Message { get; }
  }
}
