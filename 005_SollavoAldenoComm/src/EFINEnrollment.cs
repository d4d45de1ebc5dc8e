using System;

namespace Sollavo.Aldeno.Comm
{
    /// <summary>
    /// Not a DataContract, so the serializer includes every public property by name; renaming any
    /// property changes the wire format.
    /// </summary>
    public class EFINEnrollment
    {
        /// <summary>
        /// Gets or sets EFIN.
        /// </summary>
        public string EFIN { get; set; }

        /// <summary>
        /// Gets or sets ServiceBureauName.
        /// </summary>
        public string ServiceBureauName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is VersicomOk.
        /// </summary>
        public bool? VersicomOk { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is WarrantyOk.
        /// </summary>
        public bool? WarrantyOk { get; set; }

        /// <summary>
        /// Gets or sets LastUpdateDateTime.
        /// </summary>
        public DateTime? LastUpdateDateTime { get; set; }

        /// <summary>
        /// Gets or sets WarrantyAddOnFee.
        /// </summary>
        public decimal? WarrantyAddOnFee { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is OCP.
        /// </summary>
        public bool? IsOcp { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether is ESig.
        /// </summary>
        public bool? ESigOk { get; set; }

        /// <summary>
        /// Gets or sets ESigKey.
        /// </summary>
        public string ESigKey { get; set; }

        /// <summary>
        /// Gets or sets PartnerProductCode.
        /// </summary>
        public string PartnerProductCode { get; set; }

        /// <summary>
        /// Gets or sets Licenses.
        /// </summary>
        public System.Collections.Generic.List<string> Licenses { get; set; }
    }
}
