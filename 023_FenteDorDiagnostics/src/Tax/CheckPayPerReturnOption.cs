/*
 * Binder-level check that downgrades a binder already set to EFile to Error, with an error
 * message, when the mediator reports the authorization as invalid.
 */
using System.Globalization;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckPayPerReturnOption : BinderDiagnosticStep
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected internal CheckPayPerReturnOption (BinderDiagnosticsContext binderContext) : base (binderContext)
		{
		}
		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		#endregion
		
		#region Overrides...	

		/// <summary>
		/// It acts only on EFile, a status set by AssignBinderEFileStatus earlier in the run.
		/// Paper, Error and Unregistered binders therefore pass through unchanged.
		/// </summary>
		protected internal override void InternalPerform ()
		{
			// Check if Pay Per Return Option EFIN is valid
			if (BinderContext.Status == BinderStatus.EFile && !BinderContext.BinderMediator.IsAuthorizationValid)
			{
				BinderContext.Status = BinderStatus.Error;
				BinderContext.AddMessage (ResultType.Error, string.Format (CultureInfo.CurrentCulture, DiagnosticMessages.UnauthorizedReturn));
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
