/*
 * Binder-level check that sets the binder to Error and adds an error message naming the EFIN when
 * the EFIN begins with "00".
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckTestEFIN : BinderDiagnosticStep
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected internal CheckTestEFIN (BinderDiagnosticsContext binderContext) : base (binderContext)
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
			string EFIN = BinderContext.BinderMediator.EFIN;
			// A null or empty EFIN is skipped without changing the status.
			if (EFIN == null  || EFIN.Length == 0)
				return;
			
			if (EFIN.StartsWith ("00"))	// test EFIN can not e-file
			{
				BinderContext.Status = BinderStatus.Error;
				BinderContext.AddMessage (ResultType.Error, string.Format (DiagnosticMessages.NoEFileForTestEFIN, EFIN));
			}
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
