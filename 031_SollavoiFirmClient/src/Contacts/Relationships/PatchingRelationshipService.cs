/*
 * Wraps another relationship service. Update, add and delete calls pass straight through to it,
 * but each relationship read by TIN is rewritten first. The rewrite turns plural group names into
 * singular relationship types. When a relationship arrives without a child TIN, the rewrite moves
 * its Id into ChildId and sets Id to the queried TIN. The received objects are changed in place
 * rather than copied.
 */
using System;
using System.Reactive.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts.Relationships
{
    public class PatchingRelationshipService : IRelationshipService
    {
        private readonly IRelationshipService _inner;

        /// <summary>
        /// Maps plural group names to singular types; for example, "Trustees" becomes "Trustee".
        /// Types not in the map keep their value, and keys compare case-sensitively.
        /// </summary>
        private readonly Dictionary<string, string> relationshipTypesByRelationshipGroup = new Dictionary<string, string>
        {

            { "Associates", "Associate" },
            {"Beneficiaries", "Beneficiary" },
            {"Business Owners", "Business Owner" },
            {"Children", "Child" },
            {"Dependents","Dependent" },
            {"Directors", "Director" },
            {"Estates", "Estate" },
            {"Guardians", "Guardian" },
            {"Members", "Member" },
            {"Parents", "Parent" },
            {"Partners", "Partner" },
            {"Secretaries", "Secretary" },
            {"Settlors", "Settlor" },
            {"Shareholders", "Shareholder" },
            {"Subsidiaries", "Subsidiary" },
            {"Trustees", "Trustee"}


        };
     
        public PatchingRelationshipService(IRelationshipService inner)
        {
            if (inner == null)
            {
                throw new ArgumentNullException(nameof(inner), "inner is null.");
            }
           

            _inner = inner;
        }


        public IObservable<Relationship> GetByTinAsync(string tin)
        {
            // Each item is patched as the inner observable emits it, and errors and completion
            // pass through unchanged.
            return _inner.GetByTinAsync(tin).Select(r => Patch(r, tin));
        }

        private Relationship Patch(Relationship relationship, string primaryTin)
        {
            // A null Type makes ContainsKey throw ArgumentNullException.
            if(relationshipTypesByRelationshipGroup.ContainsKey(relationship.Type))
            {
                relationship.Type = relationshipTypesByRelationshipGroup[relationship.Type];
            }

            // Example: a query for TIN "A" that returns Id "B" with ChildId null yields Id "A" and
            // ChildId "B".
            if(relationship.ChildId == null)
            {
                //relationship was on the stakeholder, so childId is unknown
                relationship.ChildId = relationship.Id;
                relationship.Id = primaryTin;
            }
            return relationship;
        }

        ///<inheritdoc/>
        public Task UpdateAsync(Relationship relationship)
        {
            return _inner.UpdateAsync(relationship);
        }

        ///<inheritdoc/>
        public Task AddAsync(Relationship relationship)
        {
            return _inner.AddAsync(relationship);
        }

        ///<inheritdoc/>
        public Task DeleteAsync(Relationship relationship)
        {
            return _inner.DeleteAsync(relationship);
        }
    }
}
