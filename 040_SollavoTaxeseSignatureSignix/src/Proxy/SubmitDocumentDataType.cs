namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    public class SubmitDocumentDataType {
        
        private string transactionIDField;
        
        private string docSetTitleField;
        
        private string docSetDescriptionField;
        
        private string fileNameField;
        
        private string submitterEmailField;
        
        private string submitterNameField;
        
        private string contactInfoField;
        
        private DeliveryTypeType deliveryTypeField;
        
        private bool deliveryTypeFieldSpecified;
        
        private YesNoType suspendOnStartField;
        
        private bool suspendOnStartFieldSpecified;
        
        private string useMyDoXField;
        
        private string distributionEmailContentField;
        
        private string distributionEmailListField;
        
        private YesNoType distributeToSubmitterField;
        
        private bool distributeToSubmitterFieldSpecified;
        
        private YesNoType mustSignFirstDocumentFirstField;
        
        private bool mustSignFirstDocumentFirstFieldSpecified;
        
        private ClientPreferenceType[] clientPreferenceField;
        
        private MemberInfoType[] memberInfoField;
        
        private FormWithActionSpecificationsType[] formField;
        
        private DocSubsetType[] docSubsetField;

        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        
        public string DocSetTitle {
            get {
                return this.docSetTitleField;
            }
            set {
                this.docSetTitleField = value;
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
        
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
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
        
        public string SubmitterName {
            get {
                return this.submitterNameField;
            }
            set {
                this.submitterNameField = value;
            }
        }
        
        public string ContactInfo {
            get {
                return this.contactInfoField;
            }
            set {
                this.contactInfoField = value;
            }
        }
        
        public DeliveryTypeType DeliveryType {
            get {
                return this.deliveryTypeField;
            }
            set {
                this.deliveryTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryTypeSpecified {
            get {
                return this.deliveryTypeFieldSpecified;
            }
            set {
                this.deliveryTypeFieldSpecified = value;
            }
        }
        
        public YesNoType SuspendOnStart {
            get {
                return this.suspendOnStartField;
            }
            set {
                this.suspendOnStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SuspendOnStartSpecified {
            get {
                return this.suspendOnStartFieldSpecified;
            }
            set {
                this.suspendOnStartFieldSpecified = value;
            }
        }
        
        public string UseMyDoX {
            get {
                return this.useMyDoXField;
            }
            set {
                this.useMyDoXField = value;
            }
        }
        
        public string DistributionEmailContent {
            get {
                return this.distributionEmailContentField;
            }
            set {
                this.distributionEmailContentField = value;
            }
        }
        
        public string DistributionEmailList {
            get {
                return this.distributionEmailListField;
            }
            set {
                this.distributionEmailListField = value;
            }
        }
        
        public YesNoType DistributeToSubmitter {
            get {
                return this.distributeToSubmitterField;
            }
            set {
                this.distributeToSubmitterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistributeToSubmitterSpecified {
            get {
                return this.distributeToSubmitterFieldSpecified;
            }
            set {
                this.distributeToSubmitterFieldSpecified = value;
            }
        }
        
        public YesNoType MustSignFirstDocumentFirst {
            get {
                return this.mustSignFirstDocumentFirstField;
            }
            set {
                this.mustSignFirstDocumentFirstField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MustSignFirstDocumentFirstSpecified {
            get {
                return this.mustSignFirstDocumentFirstFieldSpecified;
            }
            set {
                this.mustSignFirstDocumentFirstFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ClientPreference")]
        public ClientPreferenceType[] ClientPreference {
            get {
                return this.clientPreferenceField;
            }
            set {
                this.clientPreferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MemberInfo")]
        public MemberInfoType[] MemberInfo {
            get {
                return this.memberInfoField;
            }
            set {
                this.memberInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Form")]
        public FormWithActionSpecificationsType[] Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DocSubset")]
        public DocSubsetType[] DocSubset {
            get {
                return this.docSubsetField;
            }
            set {
                this.docSubsetField = value;
            }
        }
    }
}
