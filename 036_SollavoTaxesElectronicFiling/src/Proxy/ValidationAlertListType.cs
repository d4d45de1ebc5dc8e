using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy
{
    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.irs.gov/efile")]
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
