/*
 * Diagnostic step that has BinderMediator collect estimated entries for the return's agency into
 * ReturnContext.Estimated. It then adds one EstimatedEntry message per link, with empty text, the
 * agency, the form name and copy, and the entry name and copy. Binder status is left unchanged.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckEstimatedEntries: ReturnDiagnosticStep
	{
		protected internal CheckEstimatedEntries( ReturnDiagnosticsContext returnContext )
			: base( returnContext )
		{
		}

		protected internal override void InternalPerform()
		{
			BinderMediator.CheckEstimatedEntries( ReturnContext.AgencyId, ReturnContext.Estimated );

			if ( ReturnContext.Estimated.Count > 0 )
			{
				foreach( IEntryLink entryLink in ReturnContext.Estimated )
                    BinderContext.AddMessage(ResultType.EstimatedEntry, string.Empty,
                        ReturnContext.AgencyId, entryLink.Form.Name,
                        entryLink.Form.Copy, entryLink.Entry.Name, entryLink.Entry.Copy);

			}
		}
	}
} //! FenteDor.Diagnostics.Tax
