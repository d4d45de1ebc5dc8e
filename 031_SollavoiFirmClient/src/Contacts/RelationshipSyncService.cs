/*
 * Adds relationships to iFirm for synced contacts. The finder derives relationships from the
 * contact diffs, the diff evaluator keeps only those to be added, and each is sent through the
 * given relationship service at once. The logging hooks do nothing here and are left for
 * subclasses to override.
 */
using Sollavo.Core.Statistics;
using Sollavo.iFirm.Client.Contacts.Relationships;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts
{
    public class RelationshipSyncService : IRelationshipSyncService
    {
        private readonly IRelationshipFinder _relationshipFinder;
        private readonly IRelationshipDiffEvaluator _relationshipDiffEvaluator;

        public RelationshipSyncService(IRelationshipFinder relationshipFinder, IRelationshipDiffEvaluator relationshipDiffEvaluator)
        {
            if (relationshipFinder == null)
            {
                throw new ArgumentNullException(nameof(relationshipFinder), $"{nameof(relationshipFinder)} is null.");
            }

            if (relationshipDiffEvaluator == null)
            {
                throw new ArgumentNullException(nameof(relationshipDiffEvaluator), $"{nameof(relationshipDiffEvaluator)} is null.");
            }

            _relationshipDiffEvaluator = relationshipDiffEvaluator;
            _relationshipFinder = relationshipFinder;
        }

        public async Task<IEnumerable<Relationship>> AddRelationshipsAsync(IEnumerable<ContactDiff> taxContacts, IRelationshipService relationshipService)
        {
            using (LogFeatureUsage(UsageMetricHelper.ConcatMetric("sync_relationships", "dialog", "syncrelationships_closereturn", "click", "count"), "RelationshipSyncService - AddRelationshipsAsync"))
            {
                var relationships = _relationshipFinder.FindRelationships(taxContacts);
                // ToList fixes the set, so the AddAsync calls, started when WhenAll enumerates the
                // query, run once per relationship.
                var newRelationships = _relationshipDiffEvaluator.GetDifferences(relationships, relationshipService).ToList();
                var tasks = newRelationships.Select(r => relationshipService.AddAsync(r));

                // A failed add is only logged. The method still returns every relationship it
                // tried to add, including any that failed.
                try
                {
                    await Task.WhenAll(tasks).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    LogWarning("Unable to sync relationships.", ex);
                }
                
                // The returned sequence is materialised, so enumerating it again does not rerun the
                // diff evaluation.
                return newRelationships;
            }
        }

        protected virtual void LogWarning(string message, Exception ex = default(Exception))
        {
            
        }

        /// <summary>
        /// The returned scope is disposed when AddRelationshipsAsync finishes, so an override can
        /// time or count the whole operation.
        /// </summary>
        protected virtual IDisposable LogFeatureUsage(string message, string module)
        {
            return Disposable.Empty;
        }
    }
}
