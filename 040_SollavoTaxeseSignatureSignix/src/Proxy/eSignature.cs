namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAccessLinkRqDataType {
        
        private string transactionIDField;
        
        private string documentSetIDField;
        
        private string transactionRoleField;
        
        private YesNoType allowTransactionStatusViewingField;
        
        private bool allowTransactionStatusViewingFieldSpecified;
        
        private YesNoType allowTransactionContextEditingField;
        
        private bool allowTransactionContextEditingFieldSpecified;
        
        private YesNoType allowDocumentFieldAndTaskEditingField;
        
        private bool allowDocumentFieldAndTaskEditingFieldSpecified;
        
        private YesNoType allowDocumentEditingField;
        
        private bool allowDocumentEditingFieldSpecified;
        
        private YesNoType allowParticipantEditingField;
        
        private bool allowParticipantEditingFieldSpecified;
        
        private YesNoType useMyDoXWizardField;
        
        private bool useMyDoXWizardFieldSpecified;
        
        private string skinIDField;
        
        private string embeddedField;
        
        private string containerOriginField;
        
        private string finishURLField;
        
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        
        public string DocumentSetID {
            get {
                return this.documentSetIDField;
            }
            set {
                this.documentSetIDField = value;
            }
        }
        
        public string TransactionRole {
            get {
                return this.transactionRoleField;
            }
            set {
                this.transactionRoleField = value;
            }
        }
        
        public YesNoType AllowTransactionStatusViewing {
            get {
                return this.allowTransactionStatusViewingField;
            }
            set {
                this.allowTransactionStatusViewingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowTransactionStatusViewingSpecified {
            get {
                return this.allowTransactionStatusViewingFieldSpecified;
            }
            set {
                this.allowTransactionStatusViewingFieldSpecified = value;
            }
        }
        
        public YesNoType AllowTransactionContextEditing {
            get {
                return this.allowTransactionContextEditingField;
            }
            set {
                this.allowTransactionContextEditingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowTransactionContextEditingSpecified {
            get {
                return this.allowTransactionContextEditingFieldSpecified;
            }
            set {
                this.allowTransactionContextEditingFieldSpecified = value;
            }
        }
        
        public YesNoType AllowDocumentFieldAndTaskEditing {
            get {
                return this.allowDocumentFieldAndTaskEditingField;
            }
            set {
                this.allowDocumentFieldAndTaskEditingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowDocumentFieldAndTaskEditingSpecified {
            get {
                return this.allowDocumentFieldAndTaskEditingFieldSpecified;
            }
            set {
                this.allowDocumentFieldAndTaskEditingFieldSpecified = value;
            }
        }
        
        public YesNoType AllowDocumentEditing {
            get {
                return this.allowDocumentEditingField;
            }
            set {
                this.allowDocumentEditingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowDocumentEditingSpecified {
            get {
                return this.allowDocumentEditingFieldSpecified;
            }
            set {
                this.allowDocumentEditingFieldSpecified = value;
            }
        }
        
        public YesNoType AllowParticipantEditing {
            get {
                return this.allowParticipantEditingField;
            }
            set {
                this.allowParticipantEditingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowParticipantEditingSpecified {
            get {
                return this.allowParticipantEditingFieldSpecified;
            }
            set {
                this.allowParticipantEditingFieldSpecified = value;
            }
        }
        
        public YesNoType UseMyDoXWizard {
            get {
                return this.useMyDoXWizardField;
            }
            set {
                this.useMyDoXWizardField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseMyDoXWizardSpecified {
            get {
                return this.useMyDoXWizardFieldSpecified;
            }
            set {
                this.useMyDoXWizardFieldSpecified = value;
            }
        }
        
        public string SkinID {
            get {
                return this.skinIDField;
            }
            set {
                this.skinIDField = value;
            }
        }
        
        public string Embedded {
            get {
                return this.embeddedField;
            }
            set {
                this.embeddedField = value;
            }
        }
        
        public string ContainerOrigin {
            get {
                return this.containerOriginField;
            }
            set {
                this.containerOriginField = value;
            }
        }
        
        public string FinishURL {
            get {
                return this.finishURLField;
            }
            set {
                this.finishURLField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DocumentPartyActionType {
        
        private string refIDField;
        
        private string titleField;
        
        private string actionField;
        
        private string statusField;
        
        public string RefID {
            get {
                return this.refIDField;
            }
            set {
                this.refIDField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DocumentSetInfoType {
        
        private TransactionPhaseType phaseField;
        
        private string transactionIDField;
        
        private string documentSetIDField;
        
        private string docSetDescriptionField;
        
        private string lastModifiedField;
        
        private string statusField;
        
        private string statusByField;
        
        private string statusNoteField;
        
        private string statusReasonCodeField;
        
        private CurrentMemberType currentMemberField;
        
        public TransactionPhaseType Phase {
            get {
                return this.phaseField;
            }
            set {
                this.phaseField = value;
            }
        }
        
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        
        public string DocumentSetID {
            get {
                return this.documentSetIDField;
            }
            set {
                this.documentSetIDField = value;
            }
        }
        
        public string DocSetDescription {
            get {
                return this.docSetDescriptionField;
            }
            set {
                this.docSetDescriptionField = value;
            }
        }
        
        public string LastModified {
            get {
                return this.lastModifiedField;
            }
            set {
                this.lastModifiedField = value;
            }
        }
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string StatusBy {
            get {
                return this.statusByField;
            }
            set {
                this.statusByField = value;
            }
        }
        
        public string StatusNote {
            get {
                return this.statusNoteField;
            }
            set {
                this.statusNoteField = value;
            }
        }
        
        public string StatusReasonCode {
            get {
                return this.statusReasonCodeField;
            }
            set {
                this.statusReasonCodeField = value;
            }
        }
        
        public CurrentMemberType CurrentMember {
            get {
                return this.currentMemberField;
            }
            set {
                this.currentMemberField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryDocumentStatusRsDataType {
        
        private string reportingDaysField;
        
        private string maxTransactionsField;
        
        private string transactionsInThisReportField;
        
        private DocumentSetInfoType[] documentSetInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string ReportingDays {
            get {
                return this.reportingDaysField;
            }
            set {
                this.reportingDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string MaxTransactions {
            get {
                return this.maxTransactionsField;
            }
            set {
                this.maxTransactionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string TransactionsInThisReport {
            get {
                return this.transactionsInThisReportField;
            }
            set {
                this.transactionsInThisReportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentSetInfo")]
        public DocumentSetInfoType[] DocumentSetInfo {
            get {
                return this.documentSetInfoField;
            }
            set {
                this.documentSetInfoField = value;
            }
        }
    }
}
