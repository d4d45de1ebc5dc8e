using System;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts.Relationships
{
    /// <summary>
    /// Interface for an  iFirm  <see cref="Relationship" /> service.
    /// </summary>
    public interface IRelationshipService
    {
        /// <summary>
        /// Gets an observable of relationships by TIN.
        /// </summary>
        /// <param name="tin">
        /// The TIN to search by.
        /// </param>
        /// <returns>
        /// A <see cref="IObservable{Relationship}"/>.
        /// </returns>
        IObservable<Relationship> GetByTinAsync(string tin);

        /// <summary>
        /// Updates an existing relationship in iFirm.
        /// </summary>
        /// <param name="relationship">
        /// The relationship.
        /// </param>
        Task UpdateAsync(Relationship relationship);

        /// <summary>
        /// Adds a new relationship to iFirm.
        /// </summary>
        /// <param name="relationship">
        /// The relationship.
        /// </param>
        Task AddAsync(Relationship relationship);

        /// <summary>
        /// Deletes a relationship in iFirm.
        /// </summary>
        /// <param name="relationship">
        /// The relationship.
        /// </param>
        Task DeleteAsync(Relationship relationship);

    }
}
