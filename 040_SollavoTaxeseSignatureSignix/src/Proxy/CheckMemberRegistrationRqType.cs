namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.Xml.Serialization.XmlRootAttribute("CheckMemberRegistrationRq", Namespace="urn:com:signix:schema:sdddc-1-1", IsNullable=false)]
    public class CheckMemberRegistrationRqType {
        
        private CheckMemberRegistrationCustInfoType custInfoField;
        
        private CheckRegistrationMemberInfoType[] dataField;

        public CheckMemberRegistrationCustInfoType CustInfo {
            get {
                return this.custInfoField;
            }
            set {
                this.custInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MemberInfo", IsNullable=false)]
        public CheckRegistrationMemberInfoType[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
