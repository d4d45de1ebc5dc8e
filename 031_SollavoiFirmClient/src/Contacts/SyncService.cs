/*
 * Runs the two contact sync passes between a source of type T and iFirm. Each pass builds a diff
 * evaluator from the finder and the given contact service and keeps only the differences that can
 * move in its direction. It logs the differences dropped for a missing entity type and, if any
 * remain, shows the rest in a dialog. On open, confirmed selections are written into the source
 * through the finder. On close, they are created or updated in iFirm and returned. Warnings and
 * usage metrics go through virtual hooks that do nothing in this class.
 */
using Sollavo.Core.Statistics;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts
{
    ///<inheritdoc/>
    public class SyncService<T> : ISyncService<T>
    {
        private readonly IContactFinder<T> _finder;
        private readonly ISyncContactViewModelFactory _viewModelFactory;
        private readonly ISyncPresenter _syncPresenter;
        private readonly IContactDiffEvaluatorFactory<T> _diffEvaluatorFactory;

        [ImportingConstructor]
        public SyncService(IContactFinder<T> finder, IContactDiffEvaluatorFactory<T> diffEvaluatorFactory, ISyncContactViewModelFactory viewModelFactory, ISyncPresenter syncPresenter)
        {
            _diffEvaluatorFactory = diffEvaluatorFactory;
            _finder = finder;
            _viewModelFactory = viewModelFactory;
            _syncPresenter = syncPresenter;
        }

        ///<inheritdoc/>
        public async Task SyncOnOpenAsync(IContactService contactService, T source)
        {
            if (contactService == null)
            {
                throw new ArgumentNullException(nameof(contactService));
            }

            IContactDiffEvaluator<T> evaluator = _diffEvaluatorFactory.Create(_finder, contactService);

            // CanBeSynced fills this list while the filter runs, so it is complete only after the
            // sequence has been fully read.
            List<string> diffsExcludedFromSync = new List<string>();

            // Awaiting ToList gathers every emitted diff into one list once the observable
            // completes, and an error from the evaluator is thrown here.
            var diffs = await evaluator.GetDifferences(source)
                .Where(d => CanBeSynced(d, SyncContactDirection.iFirmToTax, nameof(SyncOnOpenAsync), diffsExcludedFromSync))
                .ToList()
                .GetAwaiter();

            diffsExcludedFromSync.ForEach(d => LogWarning(d));

            if (!diffs.Any())
            {
                return;
            }

            foreach (var diff in diffs)
            {
                LogWarning(diff.DescribeDifferences());
            }

            ISyncContactViewModel vm = _viewModelFactory.Create(SyncContactDirection.iFirmToTax, diffs);

            // The dialog result decides between applying the selection and recording a
            // skipped-dialog metric.
            if (await _syncPresenter.ShowSyncDialogAsync(vm).ConfigureAwait(false))
            {
                using (LogFeatureUsage(UsageMetricHelper.ConcatMetric("sync_contacts", "dialog", "sync_openreturn", "click", "count"), "SyncService - SyncOnOpenAsync"))
                {
                    foreach (ContactDiff diff in vm.SelectedContacts)
                    {
                        // Writes the iFirm version of the contact into the source, so this pass
                        // copies iFirm data into T.
                        _finder.Apply(source, diff.IFirmContact, diff.Definition);
                    }
                }
            }
            else
            {
                // The handle is disposed at once because no work follows a skipped dialog.
                LogFeatureUsage(UsageMetricHelper.ConcatMetric("sync_contacts", "dialog", "skipped_sync_openreturn", "click", "count"), "SyncService - SyncOnOpenAsync").Dispose();
            }
        }

        ///<inheritdoc/>
        public async Task<IEnumerable<ContactDiff>> SyncOnCloseAsync(IContactService contactService, T source)
        {
            if (contactService == null)
            {
                throw new ArgumentNullException(nameof(contactService));
            }

            IContactDiffEvaluator<T> evaluator = _diffEvaluatorFactory.Create(_finder, contactService);
            List<string> diffsExcludedFromSync = new List<string>();

            // Unlike the open pass, this blocks the calling thread through ToEnumerable until the
            // evaluator completes.
            var diffs = evaluator.GetDifferences(source)
                .Where(d => CanBeSynced(d, SyncContactDirection.TaxToiFirm, nameof(SyncOnCloseAsync), diffsExcludedFromSync))
           .ToEnumerable()
           .ToList();

            diffsExcludedFromSync.ForEach(d => LogWarning(d));

            if (!diffs.Any())
            {
                return Enumerable.Empty<ContactDiff>();
            }

            ISyncContactViewModel vm = _viewModelFactory.Create(SyncContactDirection.TaxToiFirm, diffs);

            if (await _syncPresenter.ShowSyncDialogAsync(vm).ConfigureAwait(false))
            {
                using (LogFeatureUsage(UsageMetricHelper.ConcatMetric("sync_contacts", "dialog", "sync_closereturn", "click", "count"), "SyncService - SyncOnCloseAsync"))
                {
                    foreach (ContactDiff diff in vm.SelectedContacts)
                    {
                        try
                        {
                            // A diff with no iFirm contact is treated as new and is created from
                            // the tax data. Otherwise the result of GetMergedContact is sent as an
                            // update.
                            if (diff.IFirmContact == null)
                            {
                                //create
                                await contactService.CreateAsync(diff.TaxContact).ConfigureAwait(false);
                            }
                            else
                            {
                                //update
                                var mergedContact = diff.GetMergedContact();
                                await contactService.UpdateAsync(mergedContact).ConfigureAwait(false);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed create or update is logged and the loop moves on to the
                            // next contact. The failed diff still appears in the returned list.
                            LogWarning("Error during creating contact in iFirm", e);
                        }
                    }
                }
                return vm.SelectedContacts.ToList();
            }
            else
            {
                LogFeatureUsage(UsageMetricHelper.ConcatMetric("sync_contacts", "dialog", "skipped_sync_on_closereturn", "click", "count"), "SyncService - SyncOnCloseAsync").Dispose();
                return Enumerable.Empty<ContactDiff>();
            }
        }

        /// <summary>
        /// A diff whose source side is missing, such as no iFirm contact on iFirmToTax, is rejected
        /// without logging. Otherwise it passes when the tax contact is absent or has a non-empty
        /// EntityType. A tax contact with an empty EntityType is rejected, and its name from the
        /// source side is logged with the method name.
        /// </summary>
        private static bool CanBeSynced(ContactDiff diff, SyncContactDirection syncDirection, string methodName, List<string> diffsToLog)
        {
            bool canBeSynced = false;

            if ((syncDirection == SyncContactDirection.iFirmToTax && diff.IFirmContact == null) ||
                syncDirection == SyncContactDirection.TaxToiFirm && diff.TaxContact == null)
            {
                return canBeSynced;
            }

            //has an entity type or new in tax - this makes it syncable
            canBeSynced = !string.IsNullOrEmpty(diff.TaxContact?.EntityType) || diff.TaxContact == null;

            if (!canBeSynced)
            {
                var name = syncDirection == SyncContactDirection.iFirmToTax ? diff.IFirmContact?.Name : diff.TaxContact?.Name;
                diffsToLog.Add(name + ": filtered from " + methodName + " due to missing entity type");
            }

            return canBeSynced;
        }

        /// <summary>
        /// Both hooks do nothing in this class, and LogFeatureUsage returns Disposable.Empty so
        /// callers can always dispose its result; subclasses can override them.
        /// </summary>
        protected virtual void LogWarning(string message, Exception ex = null) { }

        protected virtual IDisposable LogFeatureUsage(string message, string module)
        {
            return Disposable.Empty;
        }
    }

}
