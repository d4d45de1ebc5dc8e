/*
 * Response body wrapper holding the contacts returned by a search.
 */
using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Contacts
{
    internal class ContactsResponse : BaseResponse
    {
        public IEnumerable<Contact> Contacts { get; set; }
    }
}
