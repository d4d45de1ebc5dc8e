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
    [XmlRoot(Namespace = "http://www.irs.gov/efile", IsNullable = false)]
    public class Acknowledgement
    {
        private string submissionIdField;

        private string eFINField;

        private string taxYearField;

        private string governmentCodeField;

        private string submissionTypeField;

        private string submissionCategoryField;

        private DateTime electronicPostmarkField;

        private bool electronicPostmarkFieldSpecified;

        private string acceptanceStatusField;

        private bool containedAlertsField;

        private DateTime statusDateField;

        private string iRSSubmissionIdField;

        private string stateSubmissionCopyCountField;

        private string itemField;

        private ItemChoiceType itemElementNameField;

        private DateTime iRSReceivedDateField;

        private bool iRSReceivedDateFieldSpecified;

        private string filingTypeDescriptionField;

        private DateTime taxPeriodEndDateField;

        private bool taxPeriodEndDateFieldSpecified;

        private AcknowledgementPaymentIndicator paymentIndicatorField;

        private bool paymentIndicatorFieldSpecified;

        private bool completedValidationField;

        private bool completedValidationFieldSpecified;

        private string embeddedCRC32Field;

        private string computedCRC32Field;

        private string taxableIncomeField;

        private string totalTaxField;

        private string netIncomeLossField;

        private string reservedIPAddressCdField;

        private string item1Field;

        private Item1ChoiceType item1ElementNameField;

        private string dateOfBirthValidityCdField;

        private string pINPresenceCdField;

        private string iTINMismatchCdField;

        private ValidationErrorListType errorListField;

        private ValidationAlertListType alertListField;

        private string submissionVersionField;

        private string validatingSchemaVersionField;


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

        public string GovernmentCode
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

        public string SubmissionType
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

        public string SubmissionCategory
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

        public string AcceptanceStatus
        {
            get
            {
                return acceptanceStatusField;
            }
            set
            {
                acceptanceStatusField = value;
            }
        }

        public bool ContainedAlerts
        {
            get
            {
                return containedAlertsField;
            }
            set
            {
                containedAlertsField = value;
            }
        }

        [XmlElement(DataType = "date")]
        public DateTime StatusDate
        {
            get
            {
                return statusDateField;
            }
            set
            {
                statusDateField = value;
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

        [XmlElement(DataType = "nonNegativeInteger")]
        public string StateSubmissionCopyCount
        {
            get
            {
                return stateSubmissionCopyCountField;
            }
            set
            {
                stateSubmissionCopyCountField = value;
            }
        }

        [XmlElement("TempID", typeof(string))]
        [XmlElement("TIN", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }

        [XmlIgnore]
        public ItemChoiceType ItemElementName
        {
            get
            {
                return itemElementNameField;
            }
            set
            {
                itemElementNameField = value;
            }
        }

        [XmlElement(DataType = "date")]
        public DateTime IRSReceivedDate
        {
            get
            {
                return iRSReceivedDateField;
            }
            set
            {
                iRSReceivedDateField = value;
            }
        }

        [XmlIgnore]
        public bool IRSReceivedDateSpecified
        {
            get
            {
                return iRSReceivedDateFieldSpecified;
            }
            set
            {
                iRSReceivedDateFieldSpecified = value;
            }
        }

        public string FilingTypeDescription
        {
            get
            {
                return filingTypeDescriptionField;
            }
            set
            {
                filingTypeDescriptionField = value;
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

        public AcknowledgementPaymentIndicator PaymentIndicator
        {
            get
            {
                return paymentIndicatorField;
            }
            set
            {
                paymentIndicatorField = value;
            }
        }

        [XmlIgnore]
        public bool PaymentIndicatorSpecified
        {
            get
            {
                return paymentIndicatorFieldSpecified;
            }
            set
            {
                paymentIndicatorFieldSpecified = value;
            }
        }

        public bool CompletedValidation
        {
            get
            {
                return completedValidationField;
            }
            set
            {
                completedValidationField = value;
            }
        }

        [XmlIgnore]
        public bool CompletedValidationSpecified
        {
            get
            {
                return completedValidationFieldSpecified;
            }
            set
            {
                completedValidationFieldSpecified = value;
            }
        }

        public string EmbeddedCRC32
        {
            get
            {
                return embeddedCRC32Field;
            }
            set
            {
                embeddedCRC32Field = value;
            }
        }

        public string ComputedCRC32
        {
            get
            {
                return computedCRC32Field;
            }
            set
            {
                computedCRC32Field = value;
            }
        }

        [XmlElement(DataType = "integer")]
        public string TaxableIncome
        {
            get
            {
                return taxableIncomeField;
            }
            set
            {
                taxableIncomeField = value;
            }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalTax
        {
            get
            {
                return totalTaxField;
            }
            set
            {
                totalTaxField = value;
            }
        }

        [XmlElement(DataType = "integer")]
        public string NetIncomeLoss
        {
            get
            {
                return netIncomeLossField;
            }
            set
            {
                netIncomeLossField = value;
            }
        }

        public string ReservedIPAddressCd
        {
            get
            {
                return reservedIPAddressCdField;
            }
            set
            {
                reservedIPAddressCdField = value;
            }
        }

        [XmlElement("BalanceDue", typeof(string), DataType = "integer")]
        [XmlElement("ExpectedRefund", typeof(string), DataType = "integer")]
        [XmlChoiceIdentifier("Item1ElementName")]
        public string Item1
        {
            get
            {
                return item1Field;
            }
            set
            {
                item1Field = value;
            }
        }

        [XmlIgnore]
        public Item1ChoiceType Item1ElementName
        {
            get
            {
                return item1ElementNameField;
            }
            set
            {
                item1ElementNameField = value;
            }
        }

        public string DateOfBirthValidityCd
        {
            get
            {
                return dateOfBirthValidityCdField;
            }
            set
            {
                dateOfBirthValidityCdField = value;
            }
        }

        public string PINPresenceCd
        {
            get
            {
                return pINPresenceCdField;
            }
            set
            {
                pINPresenceCdField = value;
            }
        }

        public string ITINMismatchCd
        {
            get
            {
                return iTINMismatchCdField;
            }
            set
            {
                iTINMismatchCdField = value;
            }
        }

        public ValidationErrorListType ErrorList
        {
            get
            {
                return errorListField;
            }
            set
            {
                errorListField = value;
            }
        }

        public ValidationAlertListType AlertList
        {
            get
            {
                return alertListField;
            }
            set
            {
                alertListField = value;
            }
        }

        [XmlAttribute]
        public string submissionVersion
        {
            get
            {
                return submissionVersionField;
            }
            set
            {
                submissionVersionField = value;
            }
        }

        [XmlAttribute]
        public string validatingSchemaVersion
        {
            get
            {
                return validatingSchemaVersionField;
            }
            set
            {
                validatingSchemaVersionField = value;
            }
        }
    }
    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    [XmlRoot(Namespace = "http://www.irs.gov/efile", IsNullable = false)]
    public class AcknowledgementList
    {
        private string countField;

        private Acknowledgement[] acknowledgementField;


        [XmlElement(DataType = "nonNegativeInteger")]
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

        [XmlElement("Acknowledgement")]
        public Acknowledgement[] Acknowledgement
        {
            get
            {
                return acknowledgementField;
            }
            set
            {
                acknowledgementField = value;
            }
        }
    }
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlRoot(Namespace = "http://www.irs.gov/efile", IsNullable = false)]
    public class StatusRecordList
    {
        private string countField;

        private StatusRecordListStatusRecord[] statusRecordField;


        [XmlElement(DataType = "nonNegativeInteger")]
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

        [XmlElement("StatusRecord")]
        public StatusRecordListStatusRecord[] StatusRecord
        {
            get
            {
                return statusRecordField;
            }
            set
            {
                statusRecordField = value;
            }
        }
    }
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    public class StatusRecordListStatusRecord
    {
        private string submissionIdField;

        private string submissionStatusField;

        private DateTime statusDateField;

        private string disclaimerField;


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

        public string SubmissionStatus
        {
            get
            {
                return submissionStatusField;
            }
            set
            {
                submissionStatusField = value;
            }
        }

        [XmlElement(DataType = "date")]
        public DateTime StatusDate
        {
            get
            {
                return statusDateField;
            }
            set
            {
                statusDateField = value;
            }
        }

        public string Disclaimer
        {
            get
            {
                return disclaimerField;
            }
            set
            {
                disclaimerField = value;
            }
        }
    }
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    [XmlRoot(Namespace = "http://www.irs.gov/efile", IsNullable = false)]
    public class AckNotification
    {
        private string submissionIdField;

        private DateTime timestampField;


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

        public DateTime Timestamp
        {
            get
            {
                return timestampField;
            }
            set
            {
                timestampField = value;
            }
        }
    }
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "http://www.irs.gov/efile")]
    [XmlRoot(Namespace = "http://www.irs.gov/efile", IsNullable = false)]
    public class AckNotificationList
    {
        private string countField;

        private AckNotification[] ackNotificationField;


        [XmlElement(DataType = "nonNegativeInteger")]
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

        [XmlElement("AckNotification")]
        public AckNotification[] AckNotification
        {
            get
            {
                return ackNotificationField;
            }
            set
            {
                ackNotificationField = value;
            }
        }
    }
}
