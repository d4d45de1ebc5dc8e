/*
 * Holds the cardholder fields for a new card account request, keyed by element codes. The record
 * id, card number, card prefix and primary account number are fixed constants exposed by read-only
 * properties. Each settable property cuts its input to a maximum length before storing it, so a
 * stored value is never longer than that width. FCProcessor receives instances through
 * ICBNewAccount and passes them to the builder of the new-card message.
 */
namespace Sollavo.Taxes.BankProducts.WELSAVO
    {
    public class CBNewAccount : ICBNewAccount
        {
        /// <summary>
        /// These four constants have getters only, so every instance reports the same values and
        /// callers cannot override them.
        /// </summary>
        private const string cbRecordId = "0100";
        private const string cbCardNumber = "9999999999999999999";
        private const string cbPrimaryDDAAccountNumber = "99999999999";
        /// <summary>
        /// Only the Spend prefix from the E130016 summary is used, and nothing in this class
        /// selects the other prefix.
        /// </summary>
        private const string cbCardPrefixNumber = "472113003";
        /// <summary>
        /// These backing fields start out null, so a getter called before its setter returns null.
        /// </summary>
        private string cardNameLine1;
        private string cityName;
        private string firstName;
        private string lastName;
        private string stateAbbr;
        private string streetAddressLine1;
        private string tpDob;
        private string tpSsn;
        private string zipCode;

        /// <summary>
        /// Card record id. Valid value is “0100”
        /// </summary>
        public string E130001
            {
            get
                {
                return cbRecordId;
                }
            }

        /// <summary>
        /// Reserved. This field must be set by the calling application to 99 9’s.
        /// </summary>
        public string E130013
            {
            get
                {
                return cbCardNumber;
                }
            }

        /// <summary>
        /// Card prefix:
        /// Cash back – 472403028
        /// Spend – 472113003
        /// </summary>
        public string E130016
            {
            get
                {
                return cbCardPrefixNumber;
                }
            }

        /// <summary>
        /// Reserved. This field must be set by the calling application to 11 9’s.
        /// </summary>
        public string E130035
            {
            get
                {
                return cbPrimaryDDAAccountNumber;
                }
            }

        public string E130023
            {
            get
                {
                return lastName;
                }

            set
                {
                // Keeps at most 15 characters, so a 20-character last name is stored as its first
                // 15. A shorter value is stored as given, without padding, and a null value throws
                // when its Length is read.
                lastName = (value.Length > 15) ? value.Substring(0, 15) : value;
                }
            }

        public string E130024
            {
            get
                {
                return firstName;
                }

            set
                {
                // Keeps at most 10 characters, so "Christopher" (11 characters) is stored as
                // "Christophe".
                firstName = (value.Length > 10) ? value.Substring(0, 10) : value;
                }
            }

        public string E130025
            {
            get
                {
                return cardNameLine1;
                }

            set
                {
                // Keeps at most 26 characters of the name printed on the card.
                cardNameLine1 = (value.Length > 26) ? value.Substring(0, 26) : value;
                }
            }

        public string E130029
            {
            get
                {
                return streetAddressLine1;
                }

            set
                {
                // Keeps at most 30 characters, and anything past that is dropped silently.
                streetAddressLine1 = (value.Length > 30) ? value.Substring(0, 30) : value;
                }
            }

        public string E130031
            {
            get
                {
                return cityName;
                }

            set
                {
                // Keeps at most 20 characters of the city name.
                cityName = (value.Length > 20) ? value.Substring(0, 20) : value;
                }
            }

        public string E130032
            {
            get
                {
                return stateAbbr;
                }

            set
                {
                // Keeps the first 2 characters, so a full name such as "Texas" becomes "Te".
                // Callers must pass the abbreviation.
                stateAbbr = (value.Length > 2) ? value.Substring(0, 2) : value;
                }
            }

        public string E130034
            {
            get
                {
                return zipCode;
                }

            set
                {
                // Keeps the first 5 characters, so a ZIP+4 value "12345-6789" becomes "12345".
                zipCode = (value.Length > 5) ? value.Substring(0, 5) : value;
                }
            }

        /// <summary>
        /// Defaults to "N", so an account whose E130102 is never set is sent as a primary card.
        /// </summary>
        private string optionalPersonalLimits = "N";

        /// <summary>
        /// Primary card, N
        /// Backup card, Y
        /// </summary>
        public string E130102
            {
            get
                {
                return optionalPersonalLimits;
                }

            set
                {
                // Keeps only the first character, so "Yes" becomes "Y".
                optionalPersonalLimits = (value.Length > 1) ? value.Substring(0, 1) : value;
                }
            }

        public string E130145
            {
            get
                {
                return tpSsn;
                }

            set
                {
                // Keeps at most 11 characters. A value in nnn-nn-nnnn form is exactly 11
                // characters and is kept whole.
                tpSsn = (value.Length > 11) ? value.Substring(0, 11) : value;
                }
            }

        public string E130147
            {
            get
                {
                return tpDob;
                }

            set
                {
                // Keeps at most 9 characters. A six-character yyMMdd value, as ICBNewAccount
                // documents it, passes through unchanged.
                tpDob = (value.Length > 9) ? value.Substring(0, 9) : value;
                }
            }
        }
    }
