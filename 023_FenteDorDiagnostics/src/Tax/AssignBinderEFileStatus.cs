using FenteDor.Diagnostics.Core;
using FenteDor.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Sums up the per-return outcomes into one status for the whole set; it must run after every
	/// return's checks and AssignEFileType.
	/// </summary>
	internal class AssignBinderEFileStatus : BinderDiagnosticStep
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected internal AssignBinderEFileStatus (BinderDiagnosticsContext binderContext) : base (binderContext)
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
			int eFileCounter = 0;	// counts number of returns to e-file
			int noEfileCounter = 0;	// counts number of returns not to e-file
			int acceptedCounter = 0;	// counts number of already accepted returns
			int pendingCounter = 0;	// counts number of already pending returns
			
			// Each return falls into at most one counter, tested in this order: errors, then
			// e-file target, then accepted, then pending.
			foreach (ReturnDiagnosticsContext returnContext in BinderContext)
			{
				if (returnContext.ErrorsDetected)
					noEfileCounter++;
				else if (returnContext.EFileAgencyTarget != EFileAgencyTarget.None)
					eFileCounter++;
				else if (returnContext.EFileStatus == EFileStatusType.Accepted)
					acceptedCounter++;
				else if (returnContext.EFileStatus == EFileStatusType.Pending)
					pendingCounter++;
			}
			
			// Any return with errors makes the whole set an error, even if other returns would
			// e-file.
			if (noEfileCounter > 0)
				BinderContext.Status = BinderStatus.Error;
			else if (eFileCounter > 0)
				BinderContext.Status = BinderStatus.EFile;
			else if (acceptedCounter > 0 || pendingCounter > 0)
				// if binder already has accepted or pending returns, they can not converte to paper return any more
				BinderContext.Status = BinderStatus.Error;
			else
				BinderContext.Status = BinderStatus.Paper;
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
