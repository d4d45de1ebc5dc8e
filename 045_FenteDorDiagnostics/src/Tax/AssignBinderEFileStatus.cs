/*
 * Sorts every return in the binder into exactly one bucket, which is the first test it meets of
 * errored, amended federal MeF, accepted, pending or e-file targeted. It then sets the binder's
 * overall status from those counts: Error first, then EFile, then Error again, and Paper
 * otherwise. Dev mode stops errored, accepted and pending returns from being counted as such, so
 * they fall through to the e-file test.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    internal class AssignBinderEFileStatus : BinderDiagnosticStep
    {
        protected internal AssignBinderEFileStatus(TaxBinderDiagnosticContext binderContext)
            : base(binderContext)
        {
        }

        protected internal override void InternalPerform()
        {
            var eFileCount      = 0;
            var errorCount      = 0;
            var acceptedCount   = 0;
            var pendingCount    = 0;
            var eFileAmendCount = 0;

            foreach (TaxReturnDiagnosticContext returnContext in BinderContext)
            {
                // Each test ends with continue, so a return is counted in at most one bucket. In
                // dev mode an errored return is not counted here and goes on to the later tests.
                if (returnContext.ErrorsDetected && !returnContext.BinderContext.IsDevModeEnabled)
                {
                    errorCount++;
                    continue;
                }

                // Amended MeF federal returns get their own count because they make the binder
                // EFile only when no return is pending.
                if (returnContext.EFileAgencyTarget == Sollavo.Taxes.ElectronicFiling.EFileAgencyTarget.FampMef &&
                    returnContext.IsAmended)
                {
                    eFileAmendCount++;
                    continue;
                }

                // With the change to status check of individual return (for PSR assigned status during diagnostics), this condition is modified to handel current as well as new extension pending stage.
                if ((returnContext.EFileStatus == EFileStatus.Accepted ||
                     (returnContext.IsExtension && returnContext.EFileStatus == EFileStatus.ExtensionAccepted)) &&
                    !returnContext.BinderContext.IsDevModeEnabled)
                {
                    acceptedCount++;
                    continue;
                }

                if ((returnContext.EFileStatus == EFileStatus.Pending ||
                     (returnContext.IsExtension && returnContext.EFileStatus == EFileStatus.ExtensionPending)) &&
                    !returnContext.BinderContext.IsDevModeEnabled)
                {
                    pendingCount++;
                    continue;
                }

                // Only returns that reach this point and have a real target count as e-fileable. A
                // return with target None is counted nowhere.
                if (returnContext.EFileAgencyTarget != Sollavo.Taxes.ElectronicFiling.EFileAgencyTarget.None)
                {
                    eFileCount++;
                }
            }

            // A single errored return outweighs any number of e-fileable ones.
            if (errorCount > 0)
            {
                BinderContext.Status = BinderStatus.Error;
                return;
            }

            // For example, one amended federal and one pending state give eFileAmendCount 1,
            // pendingCount 1 and eFileCount 0. That binder is not EFile, and it falls to the next
            // test.
            if (eFileCount > 0 || (eFileAmendCount > 0 && pendingCount == 0))
            {
                BinderContext.Status = BinderStatus.EFile;
                return;
            }

            // These two counts only grow outside dev mode, so in dev mode this block never sets
            // Error.
            if (acceptedCount > 0 || pendingCount > 0)
            {
                if (!BinderContext.IsDevModeEnabled)
                {
                    BinderContext.Status = BinderStatus.Error;
                    return;
                }
            }
            // Paper is also the result for an empty binder, because every count stays zero.
            BinderContext.Status = BinderStatus.Paper;
        }
    }
}
