using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Contacts.Relationships
{
    /// <summary>
    /// Interface for an  iFirm  <see cref="Relationship" /> finder.
    /// </summary>
    public interface IRelationshipFinder
    {

        /// <summary>
        /// Finds relationships between the first stakeholder and linked TIN numbers.
        /// </summary>
        /// <returns>
        /// A <see cref="IEnumerable{Relationship}"/>.
        /// </returns>
        IEnumerable<Relationship> FindRelationships(IEnumerable<ContactDiff> taxContacts);


    }
}
