using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "4.0.30319.1")]
    public class ValidationErrorListTypeError
    {
        private string documentIDField;

        private string xPathField;

        private string errorCategoryField;

        private string errorMessageField;

        private string ruleNumberField;

        private string severityField;

        private string dataValueField;

        private string errorIdField;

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

        public string ErrorCategory
        {
            get
            {
                return errorCategoryField;
            }
            set
            {
                errorCategoryField = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessageField;
            }
            set
            {
                errorMessageField = value;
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
        public string errorId
        {
            get
            {
                return errorIdField;
            }
            set
            {
                errorIdField = value;
            }
        }
    }
}
