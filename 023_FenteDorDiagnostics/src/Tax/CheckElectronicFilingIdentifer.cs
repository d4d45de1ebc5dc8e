/*
 * Binder-level check that marks the binder Unregistered and adds an informational message carrying
 * the EFIN when the mediator reports the registration as invalid. A valid registration leaves
 * status and messages untouched.
 */
using System.Globalization;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckElectronicFilingIdentifer : BinderDiagnosticStep
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected internal CheckElectronicFilingIdentifer (BinderDiagnosticsContext binderContext) : base (binderContext)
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
			// Check if EFIN is valid
			if (!BinderContext.BinderMediator.IsRegistrationValid)
			{
				// TaxDiagnosticStepsBuilder runs this step first and gates its later groups on
				// Status not being Unregistered, so this assignment causes those groups to be
				// skipped.
				BinderContext.Status = BinderStatus.Unregistered;
				BinderContext.AddMessage (ResultType.Information, string.Format (CultureInfo.CurrentCulture, DiagnosticMessages.UnregisteredReturn, BinderContext.BinderMediator.EFIN));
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
