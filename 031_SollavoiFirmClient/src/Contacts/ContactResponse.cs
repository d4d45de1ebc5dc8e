/*
 * Response body wrapper holding the single contact returned by a TIN lookup.
 */
namespace Sollavo.iFirm.Client.Contacts
{
    internal class ContactResponse : BaseResponse
    {
        public Contact Contact { get; set; }
    }
}
