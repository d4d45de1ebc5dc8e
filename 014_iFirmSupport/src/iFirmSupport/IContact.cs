using System.Runtime.InteropServices;

namespace iFirmSupport
{
    /// <summary>
    /// An iFirm client.
    /// </summary>
    [Guid("D6F88E95-8A27-4ae6-B6DE-0542A0FC7039")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IContact
    {

        /// <summary>
        /// The Social Security Number.
        /// </summary>
        [DispId(1)]
        string Ssn { get; set; }

        /// <summary>
        /// The client's first or given name, used only for Individual "Client.EntityType".
        /// </summary>
        [DispId(2)]
        string FirstName { get; set; }

        /// <summary>
        /// The client's last or family name, used only for Individual "Client.EntityType".
        /// </summary>
        [DispId(3)]
        string LastName { get; set; }

        /// <summary>
        /// The "lines" from the iFirm clients Street address separated with Environment.NewLine (\r\n).
        /// Required for POST, optional for GET, not sent for PUT. It is always returned on GET even if null or empty.
        /// </summary>
        [DispId(4)]
        string Address { get; set; }

        /// <summary>
        /// The client's addressee (inside address).
        /// </summary>
        [DispId(5)]
        string Addressee { get; set; }

        /// <summary>
        /// The client's cell phone number.
        /// </summary>
        [DispId(6)]
        string CellPhone { get; set; }

        /// <summary>
        /// The city of the client.
        /// </summary>
        [DispId(7)]
        string City { get; set; }

        /// <summary>
        /// The State/Province/Region (if any) of the client.
        /// </summary>
        [DispId(8)]
        string State { get; set; }

        /// <summary>
        /// The client's work phone number.
        /// </summary>
        [DispId(9)]
        string WorkPhone { get; set; }

        /// <summary>
        /// The client Postcode (alpha numeric) of the client.
        /// </summary>
        [DispId(10)]
        string Postcode { get; set; }

        /// <summary>
        /// The contact's email address.
        /// </summary>
        [DispId(11)]
        string Email { get; set; }

        /// <summary>
        /// The client's home phone number.
        /// </summary>
        [DispId(12)]
        string HomePhone { get; set; }

        /// <summary>
        /// The client's date of birth.
        /// </summary>
        [DispId(13)]
        string DateOfBirth { get; set; }

        /// <summary>
        /// The client's date of death.
        /// </summary>
        [DispId(14)]
        string DateOfDeath { get; set; }

        /// <summary>
        /// The client's name.
        /// </summary>
        [DispId(15)]
        string Name { get; set; }

        /// <summary>
        /// The EIN (Employer Identification Number).
        /// </summary>
        [DispId(16)]
        string Ein { get; set; }

        /// <summary>
        /// The client's fax number.
        /// </summary>
        [DispId(17)]
        string Fax { get; set; }

        /// <summary>
        /// The date the user was last changed.
        /// </summary>
        [DispId(18)]
        string LastChangedUtc { get; set; }

        /// <summary>
        /// Gets the ID of the contact.
        /// </summary>
        [DispId(19)]
        int Id { get; set; }

        /// <summary>
        /// The Tax File Number.
        /// </summary>
        [DispId(20)]
        string TaxFileNumber { get; set; }

        /// <summary>
        /// The code associated with the client.
        /// </summary>
        [DispId(21)]
        string Code { get; set; }

        /// <summary>
        /// The entity type which can be:"Individual", "Business", "Charity", "Company", "Foundation", "Government", "Organization", "Trust". Required for POST, ignored on PUT.
        /// </summary>
        [DispId(22)]
        string EntityType { get; set; }
    }
}
