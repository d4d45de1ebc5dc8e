/*
 * Defines the COM-visible outcome of a binder diagnosis: an overall status, the collected results,
 * a return count, and per-return statuses read by index or by module name; the type is also
 * enumerable.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Interface IBinderDiagnosticsContext
	/// </summary>
	[Guid("A09D689B-3FFE-4693-BDAA-ACC17319B1F9")]
	[ComVisible(true)]

	public interface IBinderDiagnosticsStatus : IEnumerable
	{
		BinderStatus Status  {get;}
		
		IDiagnosticResultsCollection Results  {get;}

		int ReturnCount {get;}

		IReturnDiagnosticsStatus this[string moduleName] {get;}

		IReturnDiagnosticsStatus this[int index] {get;}
	}
}
