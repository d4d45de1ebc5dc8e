using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy
{
    [Serializable]
    [XmlType(TypeName = "CA-SubmissionDataType", Namespace = "http://www.ftb.ca.gov/efile")]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DebuggerStepThrough]
    public class CASubmissionDataType
    {
        private string submissionIdField;

        private DateTime electronicPostmarkField;

        private bool electronicPostmarkFieldSpecified;

        public string SubmissionId
        {
            get
            {
                return submissionIdField;
            }
            set
            {
                submissionIdField = value;
            }
        }

        public DateTime ElectronicPostmark
        {
            get
            {
                return electronicPostmarkField;
            }
            set
            {
                electronicPostmarkField = value;
            }
        }

        [XmlIgnore]
        public bool ElectronicPostmarkSpecified
        {
            get
            {
                return electronicPostmarkFieldSpecified;
            }
            set
            {
                electronicPostmarkFieldSpecified = value;
            }
        }
    }
}
