/*
 * Finds the tax relationships that iFirm does not yet hold for a primary contact. It takes the
 * primary TIN from the first tax relationship and fetches the iFirm relationships for that TIN
 * through the service passed to the constructor. It then keeps each tax relationship that has no
 * iFirm match on both ChildId and Type. An empty input returns at once without any fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Sollavo.iFirm.Client.Contacts.Relationships
{
    public class RelationshipDiffEvaluator : IRelationshipDiffEvaluator
    {
        private readonly IRelationshipService _relationshipService;

        public RelationshipDiffEvaluator(IRelationshipService relationshipService)
        {
            if(relationshipService == null)
            {
                throw new ArgumentNullException(nameof(relationshipService), "relationshipService is null.");
            }
            _relationshipService = relationshipService;
        }
        public IEnumerable<Relationship> GetDifferences(IEnumerable<Relationship> taxRelationships, IRelationshipService relationshipService)
        {
            if (!taxRelationships.Any())
            {
                return Enumerable.Empty<Relationship>();
            }

            var primaryId = taxRelationships.First().Id;

            // ToEnumerable blocks while the observable is read, and the query is deferred, so the
            // fetch runs each time the caller enumerates the result.
            var iFirmRelationships = _relationshipService.GetByTinAsync(primaryId).ToEnumerable();

            var result = from r in taxRelationships
                         join e in iFirmRelationships on new { r.ChildId, r.Type } equals new { e.ChildId, e.Type } into g
                         where !g.Any()
                         select r;

            return result;

        }
    }
}
