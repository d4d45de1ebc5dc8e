using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.irs.gov/efile")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DebuggerStepThrough]
    public class ValidationAlertListType
    {
        private ValidationAlertListTypeAlert[] alertField;

        private string alertCountField;

        [XmlElement("Alert")]
        public ValidationAlertListTypeAlert[] Alert
        {
            get
            {
                return alertField;
            }
            set
            {
                alertField = value;
            }
        }

        [XmlAttribute(DataType = "nonNegativeInteger")]
        public string alertCount
        {
            get
            {
                return alertCountField;
            }
            set
            {
                alertCountField = value;
            }
        }
    }
}
