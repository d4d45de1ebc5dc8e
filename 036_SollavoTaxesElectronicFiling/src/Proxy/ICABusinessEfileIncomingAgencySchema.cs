using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Sollavo.Taxes.ElectronicFiling.Proxy
{
    /// <summary>
    /// Indicates CA-GovernmentCodeType
    /// </summary>
    [Serializable()]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(TypeName = "CA-GovernmentCodeType", Namespace = "http://www.ftb.ca.gov/efile")]
    public enum CAGovernmentCodeType
    {

        /// <summary>
        /// CA State
        /// </summary>
        CAST
    }

    [Serializable()]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(TypeName = "CA-ReturnType", Namespace = "http://www.ftb.ca.gov/efile")]
    public enum CAReturnType
    {

        [XmlEnum("540")]
        Item540,

        [XmlEnum("540NR")]
        Item540NR
    }

    [Serializable()]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(TypeName = "CA-SubmissionCategoryType", Namespace = "http://www.ftb.ca.gov/efile")]
    public enum CASubmissionCategoryType
    {
        IND,
    }

    [Serializable()]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(TypeName = "CA-TransmissionCategoryType", Namespace = "http://www.ftb.ca.gov/efile")]
    public enum CATransmissionCategoryType
    {

        /// <summary>
        /// >Test<
        /// </summary>
        T,

        /// <summary>
        /// >Production<
        /// </summary>
        P
    }

    [Serializable()]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    public enum AcknowledgementPaymentIndicator
    {

        /// <summary>
        /// This indicates Payment Request Received
        /// </summary>
        [XmlEnum("Payment Request Received")]
        PaymentRequestReceived
    }
}
