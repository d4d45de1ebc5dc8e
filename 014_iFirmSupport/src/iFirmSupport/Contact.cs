using System.Runtime.InteropServices;

namespace iFirmSupport
{
    /// <summary>
    /// The implementation of the <see cref="IContact"/> interface.
    /// </summary>
    [Guid("61B61277-97CF-468E-AC67-DB869A41B8BC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Contact : IContact
    {
        private string _name;
        private string _ein;
        private string _ssn;
        private string _address;

        /// <summary>
        /// The Tax Identification Number, either <see cref="Ein"/> or <see cref="Ssn"/> depending on the EntityType.
        /// </summary>
        public string Tin => IsIndividual ? Ssn : Ein;

        /// <summary>
        /// The formatted tax identification number. <seealso cref="Tin"/>
        /// </summary>
        public string FormattedTin
        {
            get
            {
                // Stored values never hold dashes because the Ein and Ssn setters strip them.
                var value = IsIndividual ? Ssn : Ein;

                if (string.IsNullOrEmpty(value)) return value;
                if (value.IndexOf('-') != -1) return value;

                // Inserting at 5 before 3 keeps index 3 valid: "123456789" becomes "123-45-6789",
                // and an EIN becomes "12-3456789". An SSN shorter than 5 or an EIN shorter than 2
                // characters throws ArgumentOutOfRangeException.
                return IsIndividual ? value.Insert(5, "-").Insert(3, "-") : value.Insert(2, "-");
            }
        }

        /// <summary>
        /// The name of the client.
        /// </summary>
        public string Name
        {
            get
            {
                // Only Individuals with no explicit name get a derived one; an explicitly set name
                // always wins.
                if (_name == null && IsIndividual)
                {
                    var fullName = string.Format("{0} {1}", FirstName, LastName).Trim();
                    // With both parts null or blank, the trimmed result is empty, so this falls
                    // through and returns null.
                    if (!string.IsNullOrWhiteSpace(fullName)) return fullName;
                }

                return _name;
            }
            set => _name = value;
        }

        /// <summary>
        /// The "lines" from the iFirm clients Street address separated with Environment.NewLine (\r\n).
        /// Required for POST, optional for GET, not sent for PUT. It is always returned on GET even if null or empty.
        /// </summary>
        public string Address
        {
            get => _address;
            set
            {
                // Null or empty is stored as an empty string, so after any set the getter never
                // returns null.
                if (string.IsNullOrEmpty(value))
                {
                    _address = string.Empty;
                    return;
                }

                var lines = value.Split(new[] { @"\r\n" }, System.StringSplitOptions.None);

                // Only the first piece of the split is kept; any later pieces are dropped.
                _address = lines[0];
            }
        }

        /// <summary>
        /// The client's addressee (inside address).
        /// </summary>
        public string Addressee { get; set; }

        /// <summary>
        /// The client's cell phone number.
        /// </summary>
        public string CellPhone { get; set; }

        /// <summary>
        /// The city of the client.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// The code associated with the client.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// The client's date of birth.
        /// </summary>
        public string DateOfBirth { get; set; }

        /// <summary>
        /// The client's date of death.
        /// </summary>
        public string DateOfDeath { get; set; }

        /// <summary>
        /// The EIN (Employer Identification Number).
        /// </summary>
        public string Ein
        {
            get => _ein;
            set
            {
                // Dashes are removed so Tin and the existence search see bare digits; null and
                // empty pass through unchanged.
                var ein = value;
                if (!string.IsNullOrEmpty(ein))
                    ein = ein.Replace("-", string.Empty);

                _ein = ein;
            }
        }

        /// <summary>
        /// The contact's email address.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// The entity type which can be:"Individual", "Business", "Charity", "Company", "Foundation", "Government", "Organization", "Trust". Required for POST, ignored on PUT.
        /// </summary>
        public string EntityType { get; set; }

        /// <summary>
        /// The client's fax number.
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// The client's first or given name, used only for Individual "Client.EntityType".
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// The client's home phone number.
        /// </summary>
        public string HomePhone { get; set; }

        /// <summary>
        /// Gets the ID of the contact.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The date the user was last changed.
        /// </summary>
        public string LastChangedUtc { get; set; }

        /// <summary>
        /// The client's last or family name, used only for Individual "Client.EntityType".
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// The Social Security Number.
        /// </summary>
        public string Ssn
        {
            get => _ssn;
            set
            {
                // Same normalisation as Ein, so "123-45-6789" is stored as "123456789".
                var ssn = value;
                if (!string.IsNullOrEmpty(ssn))
                    ssn = ssn.Replace("-", string.Empty);

                _ssn = ssn;
            }
        }

        /// <summary>
        /// The State/Province/Region (if any) of the client.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// The Tax File Number.
        /// </summary>
        public string TaxFileNumber { get; set; }

        /// <summary>
        /// The client's work phone number.
        /// </summary>
        public string WorkPhone { get; set; }

        /// <summary>
        /// The client Postcode (alpha numeric) of the client.
        /// </summary>
        public string Postcode { get; set; }

        /// <summary>
        /// <see cref="object.Equals(object)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Contact other))
                return false;

            // Code, Email, Id and TaxFileNumber are left out, so contacts differing only in those
            // compare equal. Name is compared through its getter, so a derived name counts.
            return Address == other.Address &&
                   Addressee == other.Addressee &&
                   CellPhone == other.CellPhone &&
                   City == other.City &&
                   DateOfBirth == other.DateOfBirth &&
                   DateOfDeath == other.DateOfDeath &&
                   Ein == other.Ein &&
                   EntityType == other.EntityType &&
                   Fax == other.Fax &&
                   FirstName == other.FirstName &&
                   HomePhone == other.HomePhone &&
                   LastChangedUtc == other.LastChangedUtc &&
                   LastName == other.LastName &&
                   Name == other.Name &&
                   Postcode == other.Postcode &&
                   Ssn == other.Ssn &&
                   State == other.State &&
                   WorkPhone == other.WorkPhone;
        }

        /// <summary>
        /// <see cref="object.GetHashCode()"/>
        /// </summary>
        public override int GetHashCode()
        {
            // Equal contacts share Ein, Ssn and EntityType, hence the same Tin, which keeps this
            // hash consistent with Equals.
            return Tin?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Exact, case-sensitive match; any other spelling is treated as a non-individual and uses
        /// Ein.
        /// </summary>
        private bool IsIndividual => EntityType == "Individual";
    }
}
