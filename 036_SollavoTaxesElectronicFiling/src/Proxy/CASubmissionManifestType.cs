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
    [XmlType(TypeName = "CA-SubmissionManifestType", Namespace = "http://www.ftb.ca.gov/efile")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlRoot("CA-SubmissionManifest", Namespace = "http://www.ftb.ca.gov/efile", IsNullable = false)]
    public class CASubmissionManifestType
    {
        private string submissionIdField;

        private string eFINField;

        private CAGovernmentCodeType governmentCodeField;

        private CAReturnType submissionTypeField;

        private string taxYearField;

        private CASubmissionCategoryType submissionCategoryField;

        private string primarySSNField;

        private string primaryNameControlField;

        private string spouseSSNField;

        private string spouseNameControlField;

        private string iRSSubmissionIdField;

        private string submissionManifestVersionField;

        private string importedIrsSchemaVersionField;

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

        public string EFIN
        {
            get
            {
                return eFINField;
            }
            set
            {
                eFINField = value;
            }
        }

        [XmlElement("GovernmentCode")]
        public CAGovernmentCodeType CAIndividualGovernmentCode
        {
            get
            {
                return governmentCodeField;
            }
            set
            {
                governmentCodeField = value;
            }
        }

        [XmlElement("SubmissionType")]
        public CAReturnType CAIndividualSubmissionType
        {
            get
            {
                return submissionTypeField;
            }
            set
            {
                submissionTypeField = value;
            }
        }

        [XmlElement(DataType = "gYear")]
        public string TaxYear
        {
            get
            {
                return taxYearField;
            }
            set
            {
                taxYearField = value;
            }
        }

        [XmlElement("SubmissionCategory")]
        public CASubmissionCategoryType CAIndividualSubmissionCategory
        {
            get
            {
                return submissionCategoryField;
            }
            set
            {
                submissionCategoryField = value;
            }
        }

        public string PrimarySSN
        {
            get
            {
                return primarySSNField;
            }
            set
            {
                primarySSNField = value;
            }
        }

        public string PrimaryNameControl
        {
            get
            {
                return primaryNameControlField;
            }
            set
            {
                primaryNameControlField = value;
            }
        }

        public string SpouseSSN
        {
            get
            {
                return spouseSSNField;
            }
            set
            {
                spouseSSNField = value;
            }
        }

        public string SpouseNameControl
        {
            get
            {
                return spouseNameControlField;
            }
            set
            {
                spouseNameControlField = value;
            }
        }

        public string IRSSubmissionId
        {
            get
            {
                return iRSSubmissionIdField;
            }
            set
            {
                iRSSubmissionIdField = value;
            }
        }

        [XmlAttribute]
        public string submissionManifestVersion
        {
            get
            {
                return submissionManifestVersionField;
            }
            set
            {
                submissionManifestVersionField = value;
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
