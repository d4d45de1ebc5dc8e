/*
 * Declares adding relationships derived from contact differences through a given relationship
 * service, returning a relationship sequence.
 */
using Sollavo.iFirm.Client.Contacts.Relationships;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts
{
    public interface IRelationshipSyncService
    {
        Task<IEnumerable<Relationship>> AddRelationshipsAsync(IEnumerable<ContactDiff> taxContacts, IRelationshipService relationshipService);
    }
}
