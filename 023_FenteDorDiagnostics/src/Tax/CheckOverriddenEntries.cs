/*
 * Diagnostic step that mirrors the estimated-entries check for overridden entries. BinderMediator
 * fills ReturnContext.Overridden for the agency, and each link yields an OverriddenEntry message
 * with empty text plus form and entry names and copies. Binder status is not changed.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class CheckOverriddenEntries: ReturnDiagnosticStep
	{
		protected internal CheckOverriddenEntries( ReturnDiagnosticsContext returnContext )
			: base( returnContext )
		{
		}

		protected internal override void InternalPerform()
		{
           BinderMediator.CheckOverriddenEntries( ReturnContext.AgencyId, ReturnContext.Overridden );

            if (ReturnContext.Overridden.Count > 0)
            {
                foreach (IEntryLink entryLink in ReturnContext.Overridden)
                    BinderContext.AddMessage(ResultType.OverriddenEntry, string.Empty,
                        ReturnContext.AgencyId, entryLink.Form.Name,
                        entryLink.Form.Copy, entryLink.Entry.Name, entryLink.Entry.Copy);

			}
		}
	}
} //! FenteDor.Diagnostics.Tax
