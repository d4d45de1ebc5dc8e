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
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlRoot(Namespace = "http://www.irs.gov/efile", IsNullable = false)]
    public class IRSSubmissionManifest
    {
        private string submissionIdField;

        private string eFINField;

        private string taxYearField;

        private GovernmentCodeType governmentCodeField;

        private IRSSubmissionManifestFederalSubmissionType federalSubmissionTypeField;

        private DateTime taxPeriodBeginDateField;

        private bool taxPeriodBeginDateFieldSpecified;

        private DateTime taxPeriodEndDateField;

        private bool taxPeriodEndDateFieldSpecified;

        private string tINField;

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

        public GovernmentCodeType GovernmentCode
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

        public IRSSubmissionManifestFederalSubmissionType FederalSubmissionType
        {
            get
            {
                return federalSubmissionTypeField;
            }
            set
            {
                federalSubmissionTypeField = value;
            }
        }

        [XmlElement(DataType = "date")]
        public DateTime TaxPeriodBeginDate
        {
            get
            {
                return taxPeriodBeginDateField;
            }
            set
            {
                taxPeriodBeginDateField = value;
            }
        }

        [XmlIgnore]
        public bool TaxPeriodBeginDateSpecified
        {
            get
            {
                return taxPeriodBeginDateFieldSpecified;
            }
            set
            {
                taxPeriodBeginDateFieldSpecified = value;
            }
        }

        [XmlElement(DataType = "date")]
        public DateTime TaxPeriodEndDate
        {
            get
            {
                return taxPeriodEndDateField;
            }
            set
            {
                taxPeriodEndDateField = value;
            }
        }

        [XmlIgnore]
        public bool TaxPeriodEndDateSpecified
        {
            get
            {
                return taxPeriodEndDateFieldSpecified;
            }
            set
            {
                taxPeriodEndDateFieldSpecified = value;
            }
        }

        public string TIN
        {
            get
            {
                return tINField;
            }
            set
            {
                tINField = value;
            }
        }
    }
}
