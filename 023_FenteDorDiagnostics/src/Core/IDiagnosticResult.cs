/*
 * Defines the COM-visible contracts for one diagnostic result, which carries a result type, a link
 * and a message, and for an enumerable collection of results that can be read by index and
 * counted.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// Interface IDiagnosticResult
	/// </summary>
	[Guid("62B983CB-5791-44ca-B79F-F4D39D33EF1C")]
	[ComVisible(true)]
	public interface IDiagnosticResult
	{
		ResultType Type {get;}
		IDiagnosticLink Link {get;}
		string Message {get;}
	}

	/// <summary>
	/// Interface IDiagnosticResultsCollection
	/// </summary>
	[Guid("A9B6C35C-5CED-4534-A3DF-B6A0537EFB0A")]
	[ComVisible(true)]
	public interface IDiagnosticResultsCollection : IEnumerable
	{
		IDiagnosticResult this[int index] {get;}
		int Count {get;}
	}
}
