namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.Xml.Serialization.XmlRootAttribute("ActionRq", Namespace="urn:com:signix:schema:sdddc-1-1", IsNullable=false)]
    public class ActionRqType {
        
        private CustInfoType custInfoField;
        
        private ActionRqDataType dataField;

        public CustInfoType CustInfo {
            get {
                return this.custInfoField;
            }
            set {
                this.custInfoField = value;
            }
        }
        
        public ActionRqDataType Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
