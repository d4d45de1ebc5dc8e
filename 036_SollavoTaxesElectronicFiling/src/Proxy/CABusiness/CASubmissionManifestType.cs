/*
 * Serializes the California business submission manifest in the FTB efile namespace. Several
 * property names carry a CABusiness prefix, and their XmlElement attributes map them back to the
 * manifest's own element names. The two version strings are written as attributes of the root
 * element, and all other members are written as child elements.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness
{
    /// <summary>
    /// The CA business submission manifest; its members carry the names of the TwEfile members
    /// they are filled from.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(TypeName = "CA-SubmissionManifestType", Namespace = "http://www.ftb.ca.gov/efile")]
    [XmlRoot("CA-SubmissionManifest", Namespace = "http://www.ftb.ca.gov/efile", IsNullable = false)]
    public class CASubmissionManifestType
    {
        public string SubmissionId { get; set; }

        public string EFIN { get; set; }

        /// <summary>
        /// This member is written as GovernmentCode, without the prefix. SubmissionType,
        /// SubmissionCategory and EntityId below follow the same rule.
        /// </summary>
        [XmlElement("GovernmentCode")]
        public CAGovernmentCodeType CABusinessGovernmentCode { get; set; }

        [XmlElement("SubmissionType")]
        public CAReturnType CABusinessSubmissionType { get; set; }

        /// <summary>
        /// The year is kept as a string but typed as xsd gYear, so it should hold a four-digit
        /// year.
        /// </summary>
        [XmlElement(DataType = "gYear")]
        public string TaxYear { get; set; }

        [XmlElement("SubmissionCategory")]
        public CASubmissionCategoryType CABusinessSubmissionCategory { get; set; }

        [XmlElement("EntityId")]
        public string CABusinessEntityId { get; set; }

        public string NameControl { get; set; }

        public string IRSSubmissionId { get; set; }

        /// <summary>
        /// The lowercase names are the attribute names as written on the root element.
        /// </summary>
        [XmlAttribute]
        public string submissionManifestVersion { get; set; }

        [XmlAttribute]
        public string importedIrsSchemaVersion { get; set; }
    }
}
