namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.Xml.Serialization.XmlRootAttribute("DownloadDocumentRs", Namespace="urn:com:signix:schema:sdddc-1-1", IsNullable=false)]
    public class DownloadDocumentRsType {
        
        private ResponseStatusType statusField;
        
        private DownloadDocumentRsDataType dataField;

        public ResponseStatusType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public DownloadDocumentRsDataType Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
