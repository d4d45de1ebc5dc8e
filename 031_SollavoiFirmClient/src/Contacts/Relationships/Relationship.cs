using System;

namespace Sollavo.iFirm.Client.Contacts.Relationships {
    /// <summary>
    /// Represents a relationship between a primary and another contact (child).
    /// </summary>
    public class Relationship
    {
        ///<summary>
        /// The TIN of a primary contact
        ///</summary>
        public string Id { get; set; }

        ///<summary>
        /// The name of a primary contact.
        ///</summary>
        public string Name { get; set; }

        /// <summary>
        /// The TIN of a child of a primary contact.
        /// </summary>
        public string ChildId { get; set; }

        /// <summary>
        /// The relationship type.
        /// </summary>
        public string Type { get; set; }


        /// <summary>
        /// Optional start date - no equivalent in tax.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Optional end date - no equivalent in tax.
        /// </summary>
        public DateTime? EndDate { get; set; }

        ///<summary>
        /// Optional additional data for some relationship types - no equivalent in tax.
        ///</summary>
        public decimal? ExtraValue { get; set; }
    }
}
