/*
 * Classes shaped for XmlSerializer: a StateCapabilities root element with no namespace, holding
 * repeated StateData elements. Each StateData child element maps to the string field of the same
 * name. TaxDiagnosticConstants.StateCapabilities names a file with the same root name.
 */
using System.Xml.Serialization;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// IsNullable false means a null root is not written with an xsi:nil marker.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class StateCapabilities
    {
        /// <summary>
        /// Each StateData element becomes one array item. The field is named Items, but the XML
        /// element name is StateData.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StateData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StateCapabilitiesStateData[] Items;
    }

    /// <summary>
    /// Every value is kept as text, so any conversion is up to the reader of these objects. An
    /// element missing from the XML leaves its field null.
    /// </summary>
    public class StateCapabilitiesStateData
    {
        /// <summary>
        /// Element names must match these field names exactly, since XML names are case-sensitive.
        /// For example "Lastdate" is not "LastDate", and the unqualified form means children carry
        /// no namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string State;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SCenter;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EfileType;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Requirements;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TWSO;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Reject;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NonRes;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PYRes;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SONonRes;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Credit;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOFiling;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DD;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Lastdate;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string S8453;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Contact;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Telephone;
    }
}
