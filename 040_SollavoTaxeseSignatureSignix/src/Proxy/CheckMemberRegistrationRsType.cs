namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.Xml.Serialization.XmlRootAttribute("CheckMemberRegistrationRs", Namespace="urn:com:signix:schema:sdddc-1-1", IsNullable=false)]
    public class CheckMemberRegistrationRsType {
        
        private CheckMemberRegistrationResponseStatusType statusField;
        
        private CheckMemberRegistrationRsDataTypeMemberInfo[] dataField;

        public CheckMemberRegistrationResponseStatusType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MemberInfo", IsNullable=false)]
        public CheckMemberRegistrationRsDataTypeMemberInfo[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}
