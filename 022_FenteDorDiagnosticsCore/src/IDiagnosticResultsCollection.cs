using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// COM-visible interface for a strongly-typed collection of <see cref="IDiagnosticResult"/> objects.
	/// </summary>
  [ComVisible( true ), Guid( "F1C37104-C3FE-4d4d-97E0-C4C9EBBCF542" )]
  public interface IDiagnosticResultsCollection : IEnumerable
  {
		/// <summary>
		/// Gets the <see cref="IDiagnosticResult"/> at the specified index.
		/// </summary>
		/// <value>Instance of <see cref="IDiagnosticResult"/> object.</value>
		IDiagnosticResult this[int index]{ get; }
		
    /// <summary>
    /// Gets the number of <see cref="IDiagnosticResult"/> contained in the <see cref="IDiagnosticResultsCollection"/>.
    /// </summary>
    int Count{ get; }
  }
}
