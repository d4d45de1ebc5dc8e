/*
 * Defines the COM-visible entry contract for diagnosing a binder through its mediator. It has
 * general, IRS, standalone and extension variants, and each returns a status object.
 */
using System;
using System.Runtime.InteropServices;


namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Interface IBinderDiagnostics
	/// </summary>
	[Guid("AA43C1BC-7F76-4bf2-8690-1A274B8F55B0")]
	[ComVisible(true)]
	public interface IBinderDiagnostics
	{
		IBinderDiagnosticsStatus Diagnose(IBinderMediator binderMediator);

		IBinderDiagnosticsStatus DiagnoseIRS(IBinderMediator binderMediator);

		IBinderDiagnosticsStatus DiagnoseStandalone(IBinderMediator binderMediator);

		IBinderDiagnosticsStatus DiagnoseExtension(IBinderMediator binderMediator);
	}
}
