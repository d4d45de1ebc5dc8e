/*
 * Adds a convenience overload that builds a relationship from two contacts and hands it to the
 * service's own AddAsync.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts.Relationships {
    ///<summary>
    ///Extension methods for relationship services.
    ///</summary>
    public static class RelationshipServiceExtensions {
        ///<summary>
        ///Add a relationship between two contacts.
        ///</summary>
        public static Task AddAsync(this IRelationshipService service, Contact parent, Contact child, string type, decimal? extraValue = default, DateTime? startDate = default, DateTime? endDate = default)
        {
            // A null service, parent or child, or a null or empty type, is rejected before any
            // relationship is built.
            if (service == null)
            {
                throw new ArgumentNullException(nameof(service), "service is null.");

            }
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent), "parent is null.");
            }
            if (child == null)
            {
                throw new ArgumentNullException(nameof(child), "child is null.");
            }
            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentException("type is null or empty.", nameof(type));
            }

            // Id takes the parent's TIN, ChildId takes the child's TIN and Name takes the child's
            // name. The optional extra value and the start and end dates pass through unchanged
            // and are null when omitted.
            var relationship = new Relationship()
            {
                Id = parent.Tin,
                ChildId = child.Tin,
                Type = type,
                Name = child.Name,
                ExtraValue = extraValue,
                StartDate = startDate,
                EndDate = endDate

            };
            return service.AddAsync(relationship);
        }
    }
}
