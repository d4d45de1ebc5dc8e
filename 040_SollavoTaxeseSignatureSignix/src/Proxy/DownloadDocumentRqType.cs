namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.Xml.Serialization.XmlRootAttribute("DownloadDocumentRq", Namespace="urn:com:signix:schema:sdddc-1-1", IsNullable=false)]
    public class DownloadDocumentRqType {
        
        private CustInfoType custInfoField;
        
        private DownloadDocumentRqDataType dataField;
        
        public CustInfoType CustInfo {
            get {
                return this.custInfoField;
            }
            set {
                this.custInfoField = value;
            }
        }
        
        public DownloadDocumentRqDataType Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
