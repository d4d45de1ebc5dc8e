using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Reports restricted entries found in a return and marks the binding operation as failed.
    /// </summary>
    internal class CheckRestrictedEntries : ReturnDiagnosticStep
    {
        protected internal CheckRestrictedEntries( ReturnDiagnosticsContext returnContext ) : base(returnContext)
        {
        }

        protected internal CheckRestrictedEntries(ReturnDiagnosticsContext returnContext, Predicate predicate)
            : base( returnContext, predicate )
        {
        }

        protected internal override void InternalPerform()
        {
            // The mediator fills ReturnContext.Restricted for this agency; a single entry is
            // enough to fail the binding.
            BinderMediator.CheckRestrictedEntries( ReturnContext.AgencyId, ReturnContext.Restricted );

            if (ReturnContext.Restricted.Count > 0)
            {
                // changes status of the package binding operation to error.
                ReturnContext.BinderContext.Status = BinderStatus.Error;

                foreach (IEntryLink entryLink in ReturnContext.Restricted)
                    BinderContext.AddRestrictedEntryMessage(ReturnContext.AgencyId, entryLink.Form.Name, entryLink.Form.Copy,
                        entryLink.Entry.Name, entryLink.Entry.Copy);
            }
        }
    }
}
