/*
 * Acts as the COM-creatable front door; ClassInterfaceType.None means COM clients reach it only
 * through IBinderDiagnostics. Each method rejects a null mediator, creates a new diagnostics
 * object of the matching kind (general, IRS, standalone or extension) and passes the mediator to
 * its Diagnose. The class keeps no state between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
	using FenteDor.Diagnostics.Core;

	/// <summary>
	/// The only entry point into the dll in case of non.NET clients
	/// </summary>
	[Guid("FC5011A9-CFA7-4361-9308-359286F00DC7")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class LorviLinBinderDiagnostics : IBinderDiagnostics 
	{
		public IBinderDiagnosticsStatus Diagnose(IBinderMediator binderMediator)
		{
			if(binderMediator == null)
				throw new ArgumentNullException("binderMediator");

			BinderMediatorDiagnostics diagnostics = new BinderMediatorDiagnostics();

			return diagnostics.Diagnose(binderMediator);
		}

		public IBinderDiagnosticsStatus DiagnoseIRS(IBinderMediator binderMediator)
		{
			if(binderMediator == null)
				throw new ArgumentNullException("binderMediator");

			// The variant is chosen only by the concrete type created here; the variable is typed
			// as the base, so the behaviour comes from whatever that type overrides.
			BinderMediatorDiagnostics diagnostics = new BinderMediatorDiagnosticsIRS();

			return diagnostics.Diagnose(binderMediator);
		}

		public IBinderDiagnosticsStatus DiagnoseStandalone(IBinderMediator binderMediator)
		{
			if(binderMediator == null)
				throw new ArgumentNullException("binderMediator");

			BinderMediatorDiagnostics diagnostics = new BinderMediatorDiagnosticsStandalone();

			return diagnostics.Diagnose(binderMediator);
		}

		public IBinderDiagnosticsStatus DiagnoseExtension(IBinderMediator binderMediator)
		{
			if(binderMediator == null)
				throw new ArgumentNullException("binderMediator");

			BinderMediatorDiagnostics diagnostics = new BinderMediatorDiagnosticsExtensions();

			return diagnostics.Diagnose(binderMediator);
		}
	}
}
