#pragma warning disable 1591

namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    public partial class DownloadDocumentRsDataType {
        
        private string transactionIDField;
        
        private string fileNameField;
        
        private FormType[] formField;
        
        private AuditTrail auditTrailField;
        
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("Form")]
        public FormType[] Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:com:signix:schema:audit-trail-1-1")]
        public AuditTrail AuditTrail {
            get {
                return this.auditTrailField;
            }
            set {
                this.auditTrailField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    public partial class DownloadDocumentRqDataType {
        
        private string documentSetIDField;
        
        private YesNoType includeFieldDataField;
        
        private bool includeFieldDataFieldSpecified;
        
        private YesNoType includeAuditDataField;
        
        private bool includeAuditDataFieldSpecified;
        
        private YesNoType useConfirmDownloadField;
        
        private bool useConfirmDownloadFieldSpecified;
        
        public string DocumentSetID {
            get {
                return this.documentSetIDField;
            }
            set {
                this.documentSetIDField = value;
            }
        }
        
        public YesNoType IncludeFieldData {
            get {
                return this.includeFieldDataField;
            }
            set {
                this.includeFieldDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeFieldDataSpecified {
            get {
                return this.includeFieldDataFieldSpecified;
            }
            set {
                this.includeFieldDataFieldSpecified = value;
            }
        }
        
        public YesNoType IncludeAuditData {
            get {
                return this.includeAuditDataField;
            }
            set {
                this.includeAuditDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeAuditDataSpecified {
            get {
                return this.includeAuditDataFieldSpecified;
            }
            set {
                this.includeAuditDataFieldSpecified = value;
            }
        }
        
        public YesNoType UseConfirmDownload {
            get {
                return this.useConfirmDownloadField;
            }
            set {
                this.useConfirmDownloadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseConfirmDownloadSpecified {
            get {
                return this.useConfirmDownloadFieldSpecified;
            }
            set {
                this.useConfirmDownloadFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    public partial class SubmitDocumentRsDataType {
        
        private string documentSetIDField;
        
        private string pickupTokenField;
        
        private string pickupLinkField;
        
        private string workgroupTokenField;
        
        private string workgroupLinkField;
        
        private string submitterTokenField;
        
        private string submitterLinkField;
        
        private string immediateModeLinkField;
        
        public string DocumentSetID {
            get {
                return this.documentSetIDField;
            }
            set {
                this.documentSetIDField = value;
            }
        }
        
        public string PickupToken {
            get {
                return this.pickupTokenField;
            }
            set {
                this.pickupTokenField = value;
            }
        }
        
        public string PickupLink {
            get {
                return this.pickupLinkField;
            }
            set {
                this.pickupLinkField = value;
            }
        }
        
        public string WorkgroupToken {
            get {
                return this.workgroupTokenField;
            }
            set {
                this.workgroupTokenField = value;
            }
        }
        
        public string WorkgroupLink {
            get {
                return this.workgroupLinkField;
            }
            set {
                this.workgroupLinkField = value;
            }
        }
        
        public string SubmitterToken {
            get {
                return this.submitterTokenField;
            }
            set {
                this.submitterTokenField = value;
            }
        }
        
        public string SubmitterLink {
            get {
                return this.submitterLinkField;
            }
            set {
                this.submitterLinkField = value;
            }
        }
        
        public string ImmediateModeLink {
            get {
                return this.immediateModeLinkField;
            }
            set {
                this.immediateModeLinkField = value;
            }
        }
    }
}

#pragma warning restore 1591
