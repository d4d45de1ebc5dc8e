/*
 * Holds the settings of one return kind for an agency, as XmlSerializer reads them from the
 * embedded state capabilities data. Name and InheritsFrom map to XML attributes and the other
 * properties to child elements named after them, so renaming a property changes which XML it
 * reads. Every string starts empty, every flag starts false and the e-file target starts as None,
 * and these defaults stay when the XML omits an element. StateCapabilities finds a kind by Name
 * and fills PatternFormName when it comes back null or empty.
 */
using System.Xml.Serialization;

using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
    public class ReturnKindData
    {
        private string _name                = string.Empty;
        private string _inheritsFrom        = string.Empty;
        private string _serviceCenter       = string.Empty;
        /// <summary>
        /// Stays None when the XML has no EFileAgencyTarget element.
        /// </summary>
        private EFileAgencyTarget _eFileAgencyTarget  = EFileAgencyTarget.None;
        private string _requirements        = string.Empty;
        private bool _canReject            = false;
        private bool _supportsNonRes       = false;
        private bool _supportsPartYearRes  = false;
        private bool _supportsStateOnlyNonRes = false;
        private bool _supportsStateOnlyFiling = false;
        private bool _supportsDirectDeposit   = false;
        private string _s8453            = string.Empty;
        private string _contact             = string.Empty; 
        private string _telephone           = string.Empty;
        private string _patternFormName         = string.Empty;

        /// <summary>
        /// StateProperties.GetReturnKind matches this value ordinally, ignoring case.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("InheritsFrom")]
        public string InheritsFrom {
            get { return _inheritsFrom; }
            set { _inheritsFrom = value; }
        }

        public string ServiceCenter {
            get { return _serviceCenter; }
            set { _serviceCenter = value; }
        }

        public EFileAgencyTarget EFileAgencyTarget {
            get { return _eFileAgencyTarget; }
            set { _eFileAgencyTarget = value; }
        }

        public string Requirements {
            get { return _requirements; }
            set { _requirements = value; }
        }

        public bool CanReject {
            get { return _canReject; }
            set { _canReject = value; }
        }

        public bool SupportsNonRes {
            get { return _supportsNonRes; }
            set { _supportsNonRes = value; }
        }

        public bool SupportsPartYearRes {
            get { return _supportsPartYearRes; }
            set { _supportsPartYearRes = value; }
        }

        public bool SupportsStateOnlyNonRes {
            get { return _supportsStateOnlyNonRes; }
            set { _supportsStateOnlyNonRes = value; }
        }

        public bool SupportsStateOnlyFiling {
            get { return _supportsStateOnlyFiling; }
            set { _supportsStateOnlyFiling = value; }
        }

        public bool SupportsDirectDeposit {
            get { return _supportsDirectDeposit; }
            set { _supportsDirectDeposit = value; }
        }

        public string S8453 {
            get { return _s8453; }
            set { _s8453 = value; }
        }

        public string Contact {
            get { return _contact; }
            set { _contact = value; }
        }

        public string Telephone {
            get { return _telephone; }
            set { _telephone = value; }
        }

        /// <summary>
        /// Declared nullable, so an element marked xsi:nil deserializes to null; the loader then
        /// treats it like an empty name and replaces it with the agency's default pattern.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string PatternFormName {
            get { return _patternFormName; }
            set { _patternFormName = value; }
        }
    }
}
