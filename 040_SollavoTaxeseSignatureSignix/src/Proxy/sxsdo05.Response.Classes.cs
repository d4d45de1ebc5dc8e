namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class QADescriptorActionType {
        
        private QuestionDescriptorType[] questionsField;
        
        private string partyField;
        
        private string userAnsweredField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("QuestionInfo", IsNullable=false)]
        public QuestionDescriptorType[] Questions {
            get {
                return this.questionsField;
            }
            set {
                this.questionsField = value;
            }
        }
        
        public string Party {
            get {
                return this.partyField;
            }
            set {
                this.partyField = value;
            }
        }
        
        public string UserAnswered {
            get {
                return this.userAnsweredField;
            }
            set {
                this.userAnsweredField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class EnhancedPartyDescriptorType {
        
        private string partyNameField;
        
        private string partyIdField;
        
        private string serviceTypeField;
        
        private string emailField;
        
        public string PartyName {
            get {
                return this.partyNameField;
            }
            set {
                this.partyNameField = value;
            }
        }
        
        public string PartyId {
            get {
                return this.partyIdField;
            }
            set {
                this.partyIdField = value;
            }
        }
        
        public string ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class PartyInfoDescriptorType {
        
        private string partyNameField;
        
        private string partyIdField;
        
        private string iDMethodField;
        
        private string additionalInfoField;
        
        private string addressField;
        
        public string PartyName {
            get {
                return this.partyNameField;
            }
            set {
                this.partyNameField = value;
            }
        }
        
        public string PartyId {
            get {
                return this.partyIdField;
            }
            set {
                this.partyIdField = value;
            }
        }
        
        public string IDMethod {
            get {
                return this.iDMethodField;
            }
            set {
                this.iDMethodField = value;
            }
        }
        
        public string AdditionalInfo {
            get {
                return this.additionalInfoField;
            }
            set {
                this.additionalInfoField = value;
            }
        }
        
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class EmailDescriptorType {
        
        private string partyNameField;
        
        private string emailAddressToField;
        
        private string emailAddressFromField;
        
        private string bodyField;
        
        public string PartyName {
            get {
                return this.partyNameField;
            }
            set {
                this.partyNameField = value;
            }
        }
        
        public string EmailAddressTo {
            get {
                return this.emailAddressToField;
            }
            set {
                this.emailAddressToField = value;
            }
        }
        
        public string EmailAddressFrom {
            get {
                return this.emailAddressFromField;
            }
            set {
                this.emailAddressFromField = value;
            }
        }
        
        public string Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class CertificateDescriptorType {
        
        private string subjectDistinguishedNameField;
        
        private string issuerField;
        
        private string serialNumberField;
        
        private string policyOIDField;
        
        private DigestType[] fingerprintField;
        
        private byte[] certificateField;
        
        public string SubjectDistinguishedName {
            get {
                return this.subjectDistinguishedNameField;
            }
            set {
                this.subjectDistinguishedNameField = value;
            }
        }
        
        public string Issuer {
            get {
                return this.issuerField;
            }
            set {
                this.issuerField = value;
            }
        }
        
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public string PolicyOID {
            get {
                return this.policyOIDField;
            }
            set {
                this.policyOIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Fingerprint")]
        public DigestType[] Fingerprint {
            get {
                return this.fingerprintField;
            }
            set {
                this.fingerprintField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Certificate {
            get {
                return this.certificateField;
            }
            set {
                this.certificateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CertificateRevokedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DelegateSigningActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotaryInfoAddedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SharedSecretCodeAuthenticatedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocSetOptInActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocSetOptOutActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptedOutActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailSentActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentAddedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyAddedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyDeletedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentDeletedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SMSSentActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionResumedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionSuspendedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionCancelledActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ViewingAcknowledgedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureCreatedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignatureCreationAuthorizedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentPresentedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CertificateIssuedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthenticationCerdentialSetActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserAuthenticatedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IdentityDataVerifiedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EsignConsentRefusedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EsignConsentAcceptedActionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EsignConsentPresentedActionType))]
    public abstract partial class TransactionParticipantSessionType {
        
        private string sessionIdField;
        
        public string SessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class NotaryInfoAddedActionType : TransactionParticipantSessionType {
        
        private string notaryPartyIdField;
        
        private string notaryPartyNameField;
        
        private string venueField;
        
        private string feeAssessedField;
        
        private string notaryPartyEmailField;
        
        private PartyInfoDescriptorType[] nPartiesField;
        
        public string NotaryPartyId {
            get {
                return this.notaryPartyIdField;
            }
            set {
                this.notaryPartyIdField = value;
            }
        }
        
        public string NotaryPartyName {
            get {
                return this.notaryPartyNameField;
            }
            set {
                this.notaryPartyNameField = value;
            }
        }
        
        public string Venue {
            get {
                return this.venueField;
            }
            set {
                this.venueField = value;
            }
        }
        
        public string FeeAssessed {
            get {
                return this.feeAssessedField;
            }
            set {
                this.feeAssessedField = value;
            }
        }
        
        public string NotaryPartyEmail {
            get {
                return this.notaryPartyEmailField;
            }
            set {
                this.notaryPartyEmailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Party", IsNullable=false)]
        public PartyInfoDescriptorType[] NParties {
            get {
                return this.nPartiesField;
            }
            set {
                this.nPartiesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class SharedSecretCodeAuthenticatedActionType : TransactionParticipantSessionType {
        
        private string typeField;
        
        private string authorityField;
        
        private string methodIdField;
        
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
    public partial class DocSetOptOutActionType : TransactionParticipantSessionType {
        
        private PartyDescriptorType partyField;
        
        private DocSetDescriptorType docSetField;
        
        private string reasonField;
        
        private string explainationField;
        
        public PartyDescriptorType Party {
            get {
                return this.partyField;
            }
            set {
                this.partyField = value;
            }
        }
        
        public DocSetDescriptorType DocSet {
            get {
                return this.docSetField;
            }
            set {
                this.docSetField = value;
            }
        }
        
        public string reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        public string Explaination {
            get {
                return this.explainationField;
            }
            set {
                this.explainationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
    public partial class DocumentDescriptorType {
        
        private string idField;
        
        private string refIdField;
        
        private string titleField;
        
        private DigestType digestField;
        
        private string doc01Field;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public DigestType Digest {
            get {
                return this.digestField;
            }
            set {
                this.digestField = value;
            }
        }
        
        public string Doc01 {
            get {
                return this.doc01Field;
            }
            set {
                this.doc01Field = value;
            }
        }
    }
}
