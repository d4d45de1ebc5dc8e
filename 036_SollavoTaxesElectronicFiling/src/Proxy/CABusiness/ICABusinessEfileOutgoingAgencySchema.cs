using System;
using System.Xml.Serialization;


namespace Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness
{
    /// <summary>
    /// Government Code Type
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.irs.gov/efile")]
    public enum GovernmentCodeType
    {

        /// <summary>
        /// United States Internal Revenue Service
        /// </summary>
        IRS,

        /// <summary>
        /// ALST
        /// </summary>
        ALST,

        /// <summary>
        /// AKST
        /// </summary>
        AKST,

        /// <summary>
        /// Arizona
        /// </summary>
        AZST,

        /// <summary>
        /// Arkansas
        /// </summary>
        ARST,

        /// <summary>
        /// California
        /// </summary>
        CAST,

        /// <summary>
        /// Colorado
        /// </summary>
        COST,

        /// <summary>
        /// Connecticut
        /// </summary>
        CTST,

        /// <summary>
        /// Delaware
        /// </summary>
        DEST,

        /// <summary>
        /// District of Columbia
        /// </summary>
        DCST,

        /// <summary>
        /// FLST
        /// </summary>
        FLST,

        /// <summary>
        /// Georgia
        /// </summary>
        GAST,

        /// <summary>
        /// Hawaii
        /// </summary>
        HIST,

        /// <summary>
        /// Idaho
        /// </summary>
        IDST,

        /// <summary>
        /// Illinois
        /// </summary>
        ILST,

        /// <summary>
        /// Indiana
        /// </summary>
        INST,

        /// <summary>
        /// Iowa
        /// </summary>
        IAST,

        /// <summary>
        /// Kansas
        /// </summary>
        KSST,

        /// <summary>
        /// Kentucky
        /// </summary>
        KYST,

        /// <summary>
        /// Louisiana
        /// </summary>
        LAST,

        /// <summary>
        /// Maine
        /// </summary>
        MEST,

        /// <summary>
        /// Maryland
        /// </summary>
        MDST,

        /// <summary>
        /// Massachusetts
        /// </summary>
        MAST,

        /// <summary>
        /// Michigan
        /// </summary>
        MIST,

        /// <summary>
        /// Minnesota
        /// </summary>
        MNST,

        /// <summary>
        /// Mississippi
        /// </summary>
        MSST,

        /// <summary>
        /// Missouri
        /// </summary>
        MOST,

        /// <summary>
        /// Montana
        /// </summary>
        MTST,

        /// <summary>
        /// Nebraska
        /// </summary>
        NEST,

        /// <summary>
        /// Nevada
        /// </summary>
        NVST,

        /// <summary>
        /// New Hampshire
        /// </summary>
        NHST,

        /// <summary>
        /// New Jersey
        /// </summary>
        NJST,

        /// <summary>
        /// New Mexico
        /// </summary>
        NMST,

        /// <summary>
        /// New York State
        /// </summary>
        NYST,

        /// <summary>
        /// North Carolina
        /// </summary>
        NCST,

        /// <summary>
        /// North Dakota
        /// </summary>
        NDST,

        /// <summary>
        /// Ohio
        /// </summary>
        OHST,

        /// <summary>
        /// Oklahoma
        /// </summary>
        OKST,

        /// <summary>
        /// Oregon
        /// </summary>
        ORST,

        /// <summary>
        /// Pennsylvania
        /// </summary>
        PAST,

        /// <summary>
        /// Rhode Island
        /// </summary>
        RIST,

        /// <summary>
        /// South Carolina
        /// </summary>
        SCST,

        /// <summary>
        /// South Dakota
        /// </summary>
        SDST,

        /// <summary>
        /// Tennessee
        /// </summary>
        TNST,

        /// <summary>
        /// Texas
        /// </summary>
        TXST,

        /// <summary>
        /// Utah
        /// </summary>
        UTST,

        /// <summary>
        /// Vermont
        /// </summary>
        VTST,

        /// <summary>
        /// Virginia
        /// </summary>
        VAST,

        /// <summary>
        /// Washington
        /// </summary>
        WAST,

        /// <summary>
        /// West Virginia
        /// </summary>
        WVST,

        /// <summary>
        /// Wisconsin
        /// </summary>
        WIST,

        /// <summary>
        /// Wyoming
        /// </summary>
        WYST,

        /// <summary>
        /// NYCT
        /// </summary>
        NYCT,
    }

    /// <summary>
    /// Indicates CA-GovernmentCodeType
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CA-GovernmentCodeType", Namespace="http://www.ftb.ca.gov/efile")]
    public enum CAGovernmentCodeType
    {

        /// <summary>
        /// CA State
        /// </summary>
        CAST,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.irs.gov/efile")]
    public enum AcknowledgementPaymentIndicator
    {

        /// <summary>
        /// This indicates Payment Request Received
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Payment Request Received")]
        PaymentRequestReceived,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CA-ReturnType", Namespace="http://www.ftb.ca.gov/efile")]
    public enum CAReturnType
    {

        [System.Xml.Serialization.XmlEnumAttribute("100")]
        Item100,

        [System.Xml.Serialization.XmlEnumAttribute("100S")]
        Item100S,

        [System.Xml.Serialization.XmlEnumAttribute("100W")]
        Item100W,

        [System.Xml.Serialization.XmlEnumAttribute("565")]
        Item565,

        [System.Xml.Serialization.XmlEnumAttribute("568")]
        Item568,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CA-SubmissionCategoryType", Namespace="http://www.ftb.ca.gov/efile")]
    public enum CASubmissionCategoryType
    {
        CORP,
        EO,
        PART,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CA-TransmissionCategoryType", Namespace="http://www.ftb.ca.gov/efile")]
    public enum CATransmissionCategoryType
    {
        T,

        P,
    }
}
