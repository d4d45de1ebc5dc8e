using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class ProductUpdateResponse : ClientInfoResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductUpdateResponse"/> class.
        /// </summary>
        public ProductUpdateResponse()
        {
            // These repeat the defaults already set by the base constructor.
            SystemStatus = SystemStatus.Unknown;
            ClientStatus = ClientStatus.Unknown;
        }

        /// <summary>
        /// Gets or sets UpdateUrls.
        /// </summary>
        [DataMember]
        public List<string> UpdateUrls { get; set; }
    }
}
