using Sollavo.iFirm.Client.Contacts.Relationships;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts {
    /// <summary>
    /// Contact service interface.
    /// </summary>
    public interface IContactService {
        /// <summary>
        /// Updates specified contact record in iFirm.
        /// </summary>
        Task UpdateAsync(Contact contact);

        /// <summary>
        /// Creates a new contact in iFirm.
        /// </summary>
        Task CreateAsync(Contact contact);

        /// <summary>
        /// Performs contact search by name.
        /// </summary>
        /// <param name="query">A string to search by.</param>
        /// <param name="entityType">Entity type, e.g. Personal, Company.</param>
        IObservable<Contact> SearchAsync(string query, string entityType);

        /// <summary>
        /// Performs contact search using OData api.
        /// </summary>
        /// <param name="select">Fields to return: <example>TIN, Firstname</example></param>
        /// <param name="filter"> like filter: <example>TIN eq '123456789' or TIN eq '987654321' </example></param>
        Task<IEnumerable<Contact>> ODataSearchAsync(string select = "", string filter = "");

        /// <summary>
        /// Gets contact details by TIN.
        /// </summary>
        Task<Contact> GetByTinAsync(string tin);

        /// <summary>
        /// Gets the job status details by contact TIN
        /// </summary>
        Task<JobStatus> GetJobStatusAsync(string tin, string entityType, DateTime periodEnd);
    }
}
