#pragma warning disable 1591

namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class SMSSentActionType : TransactionParticipantSessionType {
        
        private string partyIdField;
        
        private string partyNameField;
        
        private string partyEmailField;
        
        private string partyMobileField;
        
        private string fromAddressField;
        
        private string codeField;
        
        private string descField;
        
        public string partyId {
            get {
                return this.partyIdField;
            }
            set {
                this.partyIdField = value;
            }
        }
        
        public string partyName {
            get {
                return this.partyNameField;
            }
            set {
                this.partyNameField = value;
            }
        }
        
        public string partyEmail {
            get {
                return this.partyEmailField;
            }
            set {
                this.partyEmailField = value;
            }
        }
        
        public string partyMobile {
            get {
                return this.partyMobileField;
            }
            set {
                this.partyMobileField = value;
            }
        }
        
        public string fromAddress {
            get {
                return this.fromAddressField;
            }
            set {
                this.fromAddressField = value;
            }
        }
        
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string desc {
            get {
                return this.descField;
            }
            set {
                this.descField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class SignatureCreatedActionType : TransactionParticipantSessionType {
        
        private CertificateDescriptorType signerCertificateField;
        
        private System.DateTime dateSignedField;
        
        private bool dateSignedFieldSpecified;
        
        private string fieldIdField;
        
        private DocumentDescriptorType toBeSignedDocumentField;
        
        private UpdatedFieldsTypeField[] formFieldsUpdatedField;
        
        private DocumentDescriptorType signedDocumentField;
        
        private string partyField;
        
        private string signatureTypeField;
        
        private string signingReasonField;
        
        private string signaturePolicyOIDField;
        
        public CertificateDescriptorType SignerCertificate {
            get {
                return this.signerCertificateField;
            }
            set {
                this.signerCertificateField = value;
            }
        }
        
        public System.DateTime DateSigned {
            get {
                return this.dateSignedField;
            }
            set {
                this.dateSignedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSignedSpecified {
            get {
                return this.dateSignedFieldSpecified;
            }
            set {
                this.dateSignedFieldSpecified = value;
            }
        }
        
        public string FieldId {
            get {
                return this.fieldIdField;
            }
            set {
                this.fieldIdField = value;
            }
        }
        
        public DocumentDescriptorType ToBeSignedDocument {
            get {
                return this.toBeSignedDocumentField;
            }
            set {
                this.toBeSignedDocumentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Field", IsNullable=false)]
        public UpdatedFieldsTypeField[] FormFieldsUpdated {
            get {
                return this.formFieldsUpdatedField;
            }
            set {
                this.formFieldsUpdatedField = value;
            }
        }
        
        public DocumentDescriptorType SignedDocument {
            get {
                return this.signedDocumentField;
            }
            set {
                this.signedDocumentField = value;
            }
        }

        public string party {
            get {
                return this.partyField;
            }
            set {
                this.partyField = value;
            }
        }
        
        public string SignatureType {
            get {
                return this.signatureTypeField;
            }
            set {
                this.signatureTypeField = value;
            }
        }
        
        public string SigningReason {
            get {
                return this.signingReasonField;
            }
            set {
                this.signingReasonField = value;
            }
        }
        
        public string SignaturePolicyOID {
            get {
                return this.signaturePolicyOIDField;
            }
            set {
                this.signaturePolicyOIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class SignatureCreationAuthorizedActionType : TransactionParticipantSessionType {
        
        private string authorizationMethodField;
        
        private string signerIdField;
        
        private string fieldIdField;
        
        private DocumentDescriptorType documentField;
        
        private string partyField;
        
        private SignatureReasonType reasonInfoField;
        
        public string AuthorizationMethod {
            get {
                return this.authorizationMethodField;
            }
            set {
                this.authorizationMethodField = value;
            }
        }
        
        public string SignerId {
            get {
                return this.signerIdField;
            }
            set {
                this.signerIdField = value;
            }
        }
        
        public string FieldId {
            get {
                return this.fieldIdField;
            }
            set {
                this.fieldIdField = value;
            }
        }
        
        public DocumentDescriptorType Document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }

        public string party {
            get {
                return this.partyField;
            }
            set {
                this.partyField = value;
            }
        }
        
        public SignatureReasonType reasonInfo {
            get {
                return this.reasonInfoField;
            }
            set {
                this.reasonInfoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class UserAuthenticatedActionType : TransactionParticipantSessionType {
        
        private string typeField;
        
        private string authorityField;
        
        private string methodIdField;
        
        private UserAuthenticationQAType itemField;
        
        private string partyField;
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Authority {
            get {
                return this.authorityField;
            }
            set {
                this.authorityField = value;
            }
        }
        
        public string MethodId {
            get {
                return this.methodIdField;
            }
            set {
                this.methodIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("QA")]
        public UserAuthenticationQAType Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        public string party {
            get {
                return this.partyField;
            }
            set {
                this.partyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class IdentityDataVerifiedActionType : TransactionParticipantSessionType {
        
        private IdentityVerificationRuleType ruleField;
        
        private string party01Field;
        
        private string emailSentToField;
        
        private string iPAddressField;
        
        public IdentityVerificationRuleType Rule {
            get {
                return this.ruleField;
            }
            set {
                this.ruleField = value;
            }
        }
        
        public string Party01 {
            get {
                return this.party01Field;
            }
            set {
                this.party01Field = value;
            }
        }
        
        public string EmailSentTo {
            get {
                return this.emailSentToField;
            }
            set {
                this.emailSentToField = value;
            }
        }
        
        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class TransactionReceivedActionType {
        
        private string documentSetIdField;
        
        private string transactionIdField;
        
        private string sponsorField;
        
        private SdddcServiceType serviceTypeField;
        
        private DocumentDescriptorType[] documentsField;
        
        private string submitterField;
        
        private string submitterEmailField;
        
        private string roleField;
        
        private string refIdField;
        
        private PartyDescriptorType[] partiesField;
        
        public string DocumentSetId {
            get {
                return this.documentSetIdField;
            }
            set {
                this.documentSetIdField = value;
            }
        }
        
        public string TransactionId {
            get {
                return this.transactionIdField;
            }
            set {
                this.transactionIdField = value;
            }
        }
        
        public string Sponsor {
            get {
                return this.sponsorField;
            }
            set {
                this.sponsorField = value;
            }
        }
        
        public SdddcServiceType ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Document", IsNullable=false)]
        public DocumentDescriptorType[] Documents {
            get {
                return this.documentsField;
            }
            set {
                this.documentsField = value;
            }
        }
        
        public string Submitter {
            get {
                return this.submitterField;
            }
            set {
                this.submitterField = value;
            }
        }
        
        public string SubmitterEmail {
            get {
                return this.submitterEmailField;
            }
            set {
                this.submitterEmailField = value;
            }
        }
        
        public string Role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        public string RefId {
            get {
                return this.refIdField;
            }
            set {
                this.refIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Party", IsNullable=false)]
        public PartyDescriptorType[] Parties {
            get {
                return this.partiesField;
            }
            set {
                this.partiesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class AuditEntry {
        
        private object itemField;
        
        private System.DateTime dateTimeField;
        
        private string performedByIdField;
        
        [System.Xml.Serialization.XmlElementAttribute("AuthenticationCerdentialSet", typeof(AuthenticationCerdentialSetActionType))]
        [System.Xml.Serialization.XmlElementAttribute("CertificateIssued", typeof(CertificateIssuedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("CertificateRevoked", typeof(CertificateRevokedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("DelegateSigning", typeof(DelegateSigningActionType))]
        [System.Xml.Serialization.XmlElementAttribute("DocSetOptIn", typeof(DocSetOptInActionType))]
        [System.Xml.Serialization.XmlElementAttribute("DocSetOptOut", typeof(DocSetOptOutActionType))]
        [System.Xml.Serialization.XmlElementAttribute("DocumentAdded", typeof(DocumentAddedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("DocumentDeleted", typeof(DocumentDeletedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("DocumentPresented", typeof(DocumentPresentedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("EmailSent", typeof(EmailSentActionType))]
        [System.Xml.Serialization.XmlElementAttribute("EsignConsentAccepted", typeof(EsignConsentAcceptedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("EsignConsentPresented", typeof(EsignConsentPresentedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("EsignConsentRefused", typeof(EsignConsentRefusedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("IdentityDataVerified", typeof(IdentityDataVerifiedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("NotaryInfoAdded", typeof(NotaryInfoAddedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("OptedOut", typeof(OptedOutActionType))]
        [System.Xml.Serialization.XmlElementAttribute("PartyAdded", typeof(PartyAddedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("PartyDeleted", typeof(PartyDeletedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("QADescriptor", typeof(QADescriptorActionType))]
        [System.Xml.Serialization.XmlElementAttribute("SMSSent", typeof(SMSSentActionType))]
        [System.Xml.Serialization.XmlElementAttribute("SharedSecretCodeAuthenticated", typeof(SharedSecretCodeAuthenticatedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("SignatureCreated", typeof(SignatureCreatedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("SignatureCreationAuthorized", typeof(SignatureCreationAuthorizedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("TransactionCancelled", typeof(TransactionCancelledActionType))]
        [System.Xml.Serialization.XmlElementAttribute("TransactionCompleted", typeof(TransactionCompletedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("TransactionExpired", typeof(TransactionExpiredActionType))]
        [System.Xml.Serialization.XmlElementAttribute("TransactionReceived", typeof(TransactionReceivedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("TransactionResumed", typeof(TransactionResumedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("TransactionSuspended", typeof(TransactionSuspendedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("UserAuthenticated", typeof(UserAuthenticatedActionType))]
        [System.Xml.Serialization.XmlElementAttribute("ViewingAcknowledged", typeof(ViewingAcknowledgedActionType))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime dateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string performedById {
            get {
                return this.performedByIdField;
            }
            set {
                this.performedByIdField = value;
            }
        }
    }
}

#pragma warning restore 1591
