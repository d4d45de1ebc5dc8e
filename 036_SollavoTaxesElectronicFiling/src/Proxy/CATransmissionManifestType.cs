using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Sollavo.Taxes.ElectronicFiling.Proxy
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DesignerCategory("code")]
    [XmlType(TypeName = "CA-TransmissionManifestType", Namespace = "http://www.ftb.ca.gov/efile")]
    [DebuggerStepThrough]
    [XmlRoot("CA-TransmissionManifest", Namespace = "http://www.ftb.ca.gov/efile", IsNullable = false)]
    public class CATransmissionManifestType
    {
        private string transmissionIdField;

        private CATransmissionCategoryType transmissionCategoryField;

        private CASubmissionDataListType submissionDataListField;

        private string transmissionManifestVersionField;

        private string importedIrsSchemaVersionField;

        public string TransmissionId
        {
            get
            {
                return transmissionIdField;
            }
            set
            {
                transmissionIdField = value;
            }
        }

        public CATransmissionCategoryType TransmissionCategory
        {
            get
            {
                return transmissionCategoryField;
            }
            set
            {
                transmissionCategoryField = value;
            }
        }

        public CASubmissionDataListType SubmissionDataList
        {
            get
            {
                return submissionDataListField;
            }
            set
            {
                submissionDataListField = value;
            }
        }

        [XmlAttribute]
        public string transmissionManifestVersion
        {
            get
            {
                return transmissionManifestVersionField;
            }
            set
            {
                transmissionManifestVersionField = value;
            }
        }

        [XmlAttribute]
        public string importedIrsSchemaVersion
        {
            get
            {
                return importedIrsSchemaVersionField;
            }
            set
            {
                importedIrsSchemaVersionField = value;
            }
        }
    }
}
