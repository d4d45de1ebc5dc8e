using System;

namespace FenteDor.Taxes
{
    /// <summary>
    /// A type representing an Tax Payer Identification Number.
    /// </summary>
    [Serializable]
    public class Tin
    {
        /// <summary>
        ///   A <see cref="Tin"/> representing an empty value.
        /// </summary>
        public static readonly Tin Empty = new Tin();

        TinType _type;
        string _value = string.Empty;

        public Tin() { }

        public Tin(TinType type, string value)
        {
            // An empty string throws ArgumentNullException as well, not only null.
            if (value == null || value.Length == 0)
                throw new ArgumentNullException("value");
            _type = type;
            // Dashes are stripped, so 123-45-6789 is stored as 123456789.
            _value = value.Replace("-", string.Empty);
        }

        /// <summary>
        /// Gets the formatted Tin.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                switch (Type)
                {
                    case TinType.Ssn:
                        // Inserting at 5 before 3 keeps the first index valid: 123456789 becomes
                        // 12345-6789, then 123-45-6789. Values under five characters throw
                        // ArgumentOutOfRangeException.
                        return Value.Insert(5, "-").Insert(3, "-");

                    case TinType.Ein:
                        // 123456789 becomes 12-3456789.
                        return Value.Insert(2, "-");

                    case TinType.Atin:
                        return Value.Insert(5, "-").Insert(3, "-");

                    case TinType.Etin:
                        return Value.Insert(5, "-").Insert(3, "-");

                    case TinType.Itin:
                        return Value.Insert(5, "-").Insert(3, "-");

                    default:
                        throw new Exception("Unknown TinType.");
                }
            }
        }

        /// <summary>
        /// Accessor for the type of the TIN
        /// </summary>
        public TinType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The value of the Tin, without the formatting (ie. the dashes).
        /// </summary>
        public string Value
        {
            get { return _value; }
            // Unlike the constructor, this stores the value as given, dashes included.
            set { _value = value; }
        }

        /// <summary>
        /// Returns the formatted Tin.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FormattedValue;
        }

        /// <summary>
        /// Parses a dash seperated TIN into a <see cref="Tin"/>.
        /// </summary>
        /// <param name="tin"></param>
        /// <returns></returns>
        public static Tin Parse(string tin)
        {
            if (tin == null || tin.Length == 0)
            {
                throw new ArgumentNullException("tin");
            }
            // Only the dash count picks the type, with one dash meaning Ein and two meaning Ssn;
            // group lengths and digits are not checked.
            string[] values = tin.Split('-');

            if (values.Length == 0)
            {
                throw new TinException("Unable to determine Tin type.");
            }
            else if (values.Length == 2) // one "-" exists in the string
            {
                return new Tin(TinType.Ein, tin);
            }
            else if (values.Length == 3) // two "-" exist in the string
            {
                return new Tin(TinType.Ssn, tin);
            }

            // Reached with no dash, or with three or more.
            throw new TinException("Unable to determine Tin type.");
        }
    }
}
