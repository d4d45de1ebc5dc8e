using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(TypeName = "CA-SubmissionDataListType", Namespace = "http://www.ftb.ca.gov/efile")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    public class CASubmissionDataListType
    {
        private string countField;

        private CASubmissionDataType[] submissionDataField;

        [XmlElement(DataType = "positiveInteger")]
        public string Count
        {
            get
            {
                return countField;
            }
            set
            {
                countField = value;
            }
        }

        [XmlElement("SubmissionData")]
        public CASubmissionDataType[] SubmissionData
        {
            get
            {
                return submissionDataField;
            }
            set
            {
                submissionDataField = value;
            }
        }
    }
}
