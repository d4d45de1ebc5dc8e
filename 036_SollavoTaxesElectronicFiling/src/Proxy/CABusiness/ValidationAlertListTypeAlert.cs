using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness
{
    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    public class ValidationAlertListTypeAlert
    {
        private string documentIDField;

        private string xPathField;

        private string alertCategoryField;

        private string alertMessageField;

        private string ruleNumberField;

        private string severityField;

        private string dataValueField;

        private string alertIdField;

        public string DocumentID
        {
            get
            {
                return documentIDField;
            }
            set
            {
                documentIDField = value;
            }
        }

        public string XPath
        {
            get
            {
                return xPathField;
            }
            set
            {
                xPathField = value;
            }
        }

        public string AlertCategory
        {
            get
            {
                return alertCategoryField;
            }
            set
            {
                alertCategoryField = value;
            }
        }

        public string AlertMessage
        {
            get
            {
                return alertMessageField;
            }
            set
            {
                alertMessageField = value;
            }
        }

        public string RuleNumber
        {
            get
            {
                return ruleNumberField;
            }
            set
            {
                ruleNumberField = value;
            }
        }

        public string Severity
        {
            get
            {
                return severityField;
            }
            set
            {
                severityField = value;
            }
        }

        public string DataValue
        {
            get
            {
                return dataValueField;
            }
            set
            {
                dataValueField = value;
            }
        }

        [XmlAttribute(DataType = "positiveInteger")]
        public string alertId
        {
            get
            {
                return alertIdField;
            }
            set
            {
                alertIdField = value;
            }
        }
    }
}
