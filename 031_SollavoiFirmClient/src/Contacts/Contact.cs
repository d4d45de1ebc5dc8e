/*
 * Models a client contact deserialized by Json.NET. JSON properties that match no member go into
 * an extension-data dictionary, and an after-deserialization hook copies three of them into Code,
 * Addressee and Email. Tax identifiers are stored without dashes and are formatted on read
 * according to EntityType. Name falls back to a composed name for individuals. Equality compares a
 * fixed set of properties, while the hash uses only the tax identifier.
 */
namespace Sollavo.iFirm.Client.Contacts
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Runtime.Serialization;

    [Serializable]
    [JsonObject]
    public class Contact
    {
        public const string IndividualEntityType = "Individual";

        private string _name;

        private string _ein;

        private string _ssn;

        private string _address;

        // NOTE: This is necessary for to properly map the peculiar JSON that the iFirm API returns.
        //  It will map any "anonymous" properties into this dictionary for later retrieval.
        [JsonExtensionData]
        private IDictionary<string, JToken> _additionalData;

        public Contact()
        {
            // Ensures the extension dictionary is never null when OnDeserialized reads it.
            _additionalData = new Dictionary<string, JToken>();
        }

        /// <summary>
        /// Each key that is found overrides its property with the value converted to string; a
        /// missing key leaves that property untouched.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            JToken value;

            if (_additionalData.TryGetValue("clientCode", out value))
            {
                Code = value.ToObject<string>();
            }

            if (_additionalData.TryGetValue("postalAddressee", out value))
            {
                Addressee = value.ToObject<string>();
            }

            if (_additionalData.TryGetValue("emailAddress", out value))
            {
                Email = value.ToObject<string>();
            }
        }

        public string Tin
        {
            get
            {
                if (IsIndividual)
                {
                    return Ssn;
                }

                return Ein;
            }
        }

        /// <summary>
        /// Null, empty or already dashed values are returned as they are. Otherwise the SSN
        /// "123456789" becomes "12345-6789" after Insert(5) and then "123-45-6789" after Insert(3);
        /// inserting at 5 first keeps index 3 valid. The EIN "123456789" becomes "12-3456789".
        /// </summary>
        public string FormattedTin
        {
            get
            {
                var tin = IsIndividual ? Ssn : Ein;

                if (string.IsNullOrEmpty(tin))
                {
                    return tin;
                }

                if (tin.IndexOf('-') != -1)
                {
                    return tin;
                }

                if (IsIndividual)
                {
                    return tin.Insert(5, "-").Insert(3, "-");
                }
                else
                {
                    return tin.Insert(2, "-");
                }
            }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                // Null and empty both become string.Empty, so after any assignment the getter no
                // longer returns null.
                if (string.IsNullOrEmpty(value))
                {
                    _address = string.Empty;
                    return;
                }

                // The verbatim literal is the four characters backslash, r, backslash, n, not a
                // real line break. Only the text before its first occurrence is kept, and text
                // that does not contain it is stored whole.
                var lines = value.Split(new string[] { @"\r\n" }, StringSplitOptions.None);

                _address = lines[0];
            }
        }

        public string Addressee { get; set; }

        public string CellPhone { get; set; }

        public string City { get; set; }

        /// <summary>
        /// Client code/identifier
        /// </summary>
        public string Code { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public DateTime? DateOfDeath { get; set; }

        public string Ein
        {
            get { return _ein; }
            set
            {
                var tin = value;

                // Every dash is stripped, so "12-3456789" is stored as "123456789".
                if (!string.IsNullOrEmpty(tin))
                {
                    tin = tin.Replace("-", string.Empty);
                }

                _ein = tin;
            }
        }

        public string Email { get; set; }

        public string EntityType { get; set; }

        public string Fax { get; set; }

        public string FirstName { get; set; }

        public string HomePhone { get; set; }

        public int Id { get; set; }

        public DateTime LastChangedUtc { get; set; }

        public string LastName { get; set; }

        public string Name
        {
            get
            {
                // A name that has been set always wins. Otherwise an individual gets FirstName and
                // LastName joined by a space and trimmed, so "Ann" and null give "Ann". A blank
                // result, or a contact that is not an individual, returns null.
                if (_name == null)
                {
                    if (IsIndividual)
                    {
                        var name = $"{(FirstName)} {(LastName)}".Trim();

                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            return name;
                        }
                    }
                }

                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Postcode { get; set; }

        public string Ssn
        {
            get
            {
                return _ssn;
            }
            set
            {
                var tin = value;

                // Uses the same stripping as Ein, so "123-45-6789" is stored as "123456789".
                if (!string.IsNullOrEmpty(tin))
                {
                    tin = tin.Replace("-", string.Empty);
                }

                _ssn = tin;
            }
        }

        public string State { get; set; }

        public string TaxFileNumber { get; set; }

        public string WorkPhone { get; set; }

        public override bool Equals(object obj)
        {
            var test = obj as Contact;

            if (test == null)
            {
                return false;
            }

            // Strings are compared with ordinal equality. Code, Email, Id, TaxFileNumber and every
            // property declared after WorkPhone are left out. Name is read through its getter, so
            // a composed name takes part.
            return (
                Address == test.Address
                && Addressee == test.Addressee
                && CellPhone == test.CellPhone
                && City == test.City
                && DateOfBirth == test.DateOfBirth
                && DateOfDeath == test.DateOfDeath
                && Ein == test.Ein
                && EntityType == test.EntityType
                && Fax == test.Fax
                && FirstName == test.FirstName
                && HomePhone == test.HomePhone
                && LastChangedUtc == test.LastChangedUtc
                && LastName == test.LastName
                && Name == test.Name
                && Postcode == test.Postcode
                && Ssn == test.Ssn
                && State == test.State
                && WorkPhone == test.WorkPhone
                );
        }

        public override int GetHashCode()
        {
            // Equal contacts share Ein, Ssn and EntityType and therefore the same Tin, which keeps
            // this hash consistent with Equals; a null Tin hashes to 0.
            return Tin?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// This is an exact, case-sensitive match against "Individual"; any other EntityType, null
        /// included, takes the Ein path.
        /// </summary>
        private bool IsIndividual => EntityType == IndividualEntityType;

        public string Partner { get; set; }

        public string Title { get; set; }

        public string Salutation { get; set; }

        public short? TaxYearEnd { get; set; }

        public string ClientType { get; set; }

        public string ClientTypeSubcategory { get; set; }

        public string InBusinessSince { get; set; }

        public string CommunicationLanguage { get; set; }

        public string[] PortalUsage{ get; set; }

        public string TaxReferenceNumber { get; set; }

        public IEnumerable<Address> Addresses { get; set; }
    }
}
