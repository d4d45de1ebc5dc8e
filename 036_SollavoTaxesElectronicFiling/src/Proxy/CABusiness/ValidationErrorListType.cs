using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.irs.gov/efile")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    public class ValidationErrorListType
    {
        private ValidationErrorListTypeError[] errorField;

        private string errorCountField;

        [XmlElement("Error")]
        public ValidationErrorListTypeError[] Error
        {
            get
            {
                return errorField;
            }
            set
            {
                errorField = value;
            }
        }

        [XmlAttribute(DataType = "nonNegativeInteger")]
        public string errorCount
        {
            get
            {
                return errorCountField;
            }
            set
            {
                errorCountField = value;
            }
        }
    }
}
