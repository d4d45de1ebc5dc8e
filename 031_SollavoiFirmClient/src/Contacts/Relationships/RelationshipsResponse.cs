/*
 * Deserialization shape for the relationship list response, adding its relationship collection to
 * BaseResponse.
 */
using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Contacts.Relationships {
    internal class RelationshipsResponse: BaseResponse
    {
        public IEnumerable<Relationship> Relationships { get; set;} 
    }
}
