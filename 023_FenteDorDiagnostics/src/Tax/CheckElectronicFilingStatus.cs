/*
 * Per-return step that reports a return whose e-file status is already pending or accepted, as an
 * informational binder message naming the return's agency title. It changes no status, and the
 * builder runs it only for returns that support electronic filing.
 */
using System;
using System.Globalization;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckElectronicFilingStatus : ReturnDiagnosticStep
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected internal CheckElectronicFilingStatus (ReturnDiagnosticsContext returnContext) : base (returnContext)
		{
		}


		protected internal CheckElectronicFilingStatus (ReturnDiagnosticsContext returnContext, Predicate predicate) : base (returnContext, predicate)
		{
		}
		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		#endregion
		
		#region Overrides...		
		
		
		protected internal override void InternalPerform ()
		{
			// Any other status adds nothing. Pending and accepted are exclusive values, so at most
			// one message is added per return.
			if (ReturnContext.EFileStatus == EFileStatusType.Pending)
				BinderContext.AddMessage (ResultType.Information, string.Format (CultureInfo.CurrentCulture, DiagnosticMessages.PendingReturn,  ReturnContext.AgencyTitle));
			else if (ReturnContext.EFileStatus == EFileStatusType.Accepted)
				BinderContext.AddMessage (ResultType.Information, string.Format (CultureInfo.CurrentCulture, DiagnosticMessages.AcceptedReturn, ReturnContext.AgencyTitle));
		}					
		#endregion
		
		#region Publics to use in derived classes...
		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion
	}
}
