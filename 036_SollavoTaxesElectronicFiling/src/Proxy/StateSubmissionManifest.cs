/*
 * Serializes a generic state submission manifest in the IRS efile namespace. The fixed members are
 * written as single elements. The identifying values go through the Items choice: each string is
 * written under the element name held at the same index of ItemsElementName, so one array can
 * carry any mix of SSNs, name controls and EINs.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy
{
    /// <summary>
    /// The state submission manifest of a state without a manifest type of its own; Items and
    /// ItemsElementName are the pairs TwEfile.AddStateChoiceItemElements fills.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    [XmlRoot(Namespace = "http://www.irs.gov/efile", IsNullable = false)]
    public class StateSubmissionManifest
    {
        public string SubmissionId { get; set; }

        public string EFIN { get; set; }

        [XmlElement(DataType = "gYear")]
        public string TaxYear { get; set; }

        public GovernmentCodeType GovernmentCode { get; set; }

        public IRSSubmissionManifestFederalSubmissionType FederalSubmissionType { get; set; }

        /// <summary>
        /// The property is named StateSubmissionType but written as SubmissionType. It is a plain
        /// string, so any state's return code passes through without an enum.
        /// </summary>
        [XmlElement("SubmissionType")]
        public string StateSubmissionType { get; set; }

        /// <summary>
        /// The date data type writes only the date part; the time of day is dropped.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime TaxPeriodBeginDate { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime TaxPeriodEndDate { get; set; }

        public SubmissionCategoryType SubmissionCategory { get; set; }

        /// <summary>
        /// Only the seven names listed here are allowed. Items and ItemsElementName must have the
        /// same length and be in the same order, because the serializer pairs them by index.
        /// </summary>
        [XmlElement("FederalEIN", typeof(string))]
        [XmlElement("NameControl", typeof(string))]
        [XmlElement("PrimaryNameControl", typeof(string))]
        [XmlElement("PrimarySSN", typeof(string))]
        [XmlElement("SpouseNameControl", typeof(string))]
        [XmlElement("SpouseSSN", typeof(string))]
        [XmlElement("TempID", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public string[] Items { get; set; }

        /// <summary>
        /// XmlIgnore keeps this array out of the XML; it only chooses the element name for each
        /// entry of Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName { get; set; }

        public string IRSSubmissionId { get; set; }

        /// <summary>
        /// The version is written as the stateSchemaVersion attribute of the root element.
        /// </summary>
        [XmlAttribute("stateSchemaVersion")]
        public string StateSchemaVersion { get; set; }
    }
}
