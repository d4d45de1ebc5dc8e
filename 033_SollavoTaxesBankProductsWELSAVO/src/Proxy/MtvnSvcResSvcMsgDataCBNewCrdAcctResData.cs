using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="mtvnCWCBNewCrdAcctResData")]
    public class MtvnSvcResSvcMsgDataCBNewCrdAcctResData {
        
        private string e130001Field;
        
        private string e130013Field;
        
        private string e130015Field;
        
        private string e130016Field;
        
        private string e130018Field;
        
        private string e130021Field;
        
        private string e130023Field;
        
        private string e130024Field;
        
        private string e130025Field;
        
        private string e130027Field;
        
        private string e130029Field;
        
        private string e130030Field;
        
        private string e130031Field;
        
        private string e130032Field;
        
        private string e130034Field;
        
        private string e130035Field;
        
        private string e130038Field;
        
        private string e130041Field;
        
        private string e130050Field;
        
        private string e130051Field;
        
        private string e130053Field;
        
        private string e130093Field;
        
        private string e130095Field;
        
        private string e130096Field;
        
        private string e130102Field;
        
        private string e130103Field;
        
        private string e130104Field;
        
        private string e130105Field;
        
        private string e130106Field;
        
        private string e130107Field;
        
        private string e130108Field;
        
        private string e130109Field;
        
        private string e130110Field;
        
        private string e130115Field;
        
        private string e130132Field;
        
        private string e130133Field;
        
        private string e130134Field;
        
        private string e130135Field;
        
        private string e130136Field;
        
        private string e130139Field;
        
        private string e130140Field;
        
        private string e130141Field;
        
        private string e130142Field;
        
        private string e130143Field;
        
        private string e130155Field;
        
        private string e130156Field;
        
        private string e130301Field;
        
        private string e130033Field;
        
        private string e130138Field;
        
        private string e130145Field;
        
        private string e130146Field;
        
        private string e130147Field;
        
        private string e130149Field;
        
        private string e130403Field;
        
        private string e130404Field;
        
        private string e130405Field;
        
        private string e130406Field;
        
        private string e130407Field;
        
        private string e130408Field;
        
        private string e130409Field;
        
        private string e130411Field;
        
        private string e130412Field;
        
        private string e130413Field;
        
        private string e130425Field;
        
        private string e130427Field;
        
        private string e130470Field;
        
        private string e130471Field;
        
        private string e130474Field;
        
        private string e130475Field;
        
        private string e130479Field;
        
        private string e130480Field;
        
        private string e130555Field;
        
        private string e130556Field;
        
        private string e130557Field;
        
        private string e130558Field;
        
        private string e130579Field;
        
        private string e130727Field;
        
        private string e130728Field;
        
        private string e130729Field;
        
        private string e130639Field;
        
        private string e130589Field;
        
        private string e130590Field;
        
        private string errCdeField;

        private string errResnCdeField;

        private MtvnSvcResSvcMsgDataCBNewCrdAcctResDataApplMsg[] applMsgLstField;

        public string E130001 {
            get {
                return this.e130001Field;
            }
            set {
                this.e130001Field = value;
            }
        }
        
        public string E130013 {
            get {
                return this.e130013Field;
            }
            set {
                this.e130013Field = value;
            }
        }
        
        public string E130015 {
            get {
                return this.e130015Field;
            }
            set {
                this.e130015Field = value;
            }
        }
        
        public string E130016 {
            get {
                return this.e130016Field;
            }
            set {
                this.e130016Field = value;
            }
        }
        
        public string E130018 {
            get {
                return this.e130018Field;
            }
            set {
                this.e130018Field = value;
            }
        }
        
        public string E130021 {
            get {
                return this.e130021Field;
            }
            set {
                this.e130021Field = value;
            }
        }
        
        public string E130023 {
            get {
                return this.e130023Field;
            }
            set {
                this.e130023Field = value;
            }
        }
        
        public string E130024 {
            get {
                return this.e130024Field;
            }
            set {
                this.e130024Field = value;
            }
        }
        
        public string E130025 {
            get {
                return this.e130025Field;
            }
            set {
                this.e130025Field = value;
            }
        }
        
        public string E130027 {
            get {
                return this.e130027Field;
            }
            set {
                this.e130027Field = value;
            }
        }
        
        public string E130029 {
            get {
                return this.e130029Field;
            }
            set {
                this.e130029Field = value;
            }
        }
        
        public string E130030 {
            get {
                return this.e130030Field;
            }
            set {
                this.e130030Field = value;
            }
        }
        
        public string E130031 {
            get {
                return this.e130031Field;
            }
            set {
                this.e130031Field = value;
            }
        }
        
        public string E130032 {
            get {
                return this.e130032Field;
            }
            set {
                this.e130032Field = value;
            }
        }
        
        public string E130034 {
            get {
                return this.e130034Field;
            }
            set {
                this.e130034Field = value;
            }
        }
        
        public string E130035 {
            get {
                return this.e130035Field;
            }
            set {
                this.e130035Field = value;
            }
        }
        
        public string E130038 {
            get {
                return this.e130038Field;
            }
            set {
                this.e130038Field = value;
            }
        }
        
        public string E130041 {
            get {
                return this.e130041Field;
            }
            set {
                this.e130041Field = value;
            }
        }
        
        public string E130050 {
            get {
                return this.e130050Field;
            }
            set {
                this.e130050Field = value;
            }
        }
        
        public string E130051 {
            get {
                return this.e130051Field;
            }
            set {
                this.e130051Field = value;
            }
        }
        
        public string E130053 {
            get {
                return this.e130053Field;
            }
            set {
                this.e130053Field = value;
            }
        }
        
        public string E130093 {
            get {
                return this.e130093Field;
            }
            set {
                this.e130093Field = value;
            }
        }
        
        public string E130095 {
            get {
                return this.e130095Field;
            }
            set {
                this.e130095Field = value;
            }
        }
        
        public string E130096 {
            get {
                return this.e130096Field;
            }
            set {
                this.e130096Field = value;
            }
        }
        
        public string E130102 {
            get {
                return this.e130102Field;
            }
            set {
                this.e130102Field = value;
            }
        }
        
        public string E130103 {
            get {
                return this.e130103Field;
            }
            set {
                this.e130103Field = value;
            }
        }
        
        public string E130104 {
            get {
                return this.e130104Field;
            }
            set {
                this.e130104Field = value;
            }
        }
        
        public string E130105 {
            get {
                return this.e130105Field;
            }
            set {
                this.e130105Field = value;
            }
        }
        
        public string E130106 {
            get {
                return this.e130106Field;
            }
            set {
                this.e130106Field = value;
            }
        }
        
        public string E130107 {
            get {
                return this.e130107Field;
            }
            set {
                this.e130107Field = value;
            }
        }
        
        public string E130108 {
            get {
                return this.e130108Field;
            }
            set {
                this.e130108Field = value;
            }
        }
        
        public string E130109 {
            get {
                return this.e130109Field;
            }
            set {
                this.e130109Field = value;
            }
        }
        
        public string E130110 {
            get {
                return this.e130110Field;
            }
            set {
                this.e130110Field = value;
            }
        }
        
        public string E130115 {
            get {
                return this.e130115Field;
            }
            set {
                this.e130115Field = value;
            }
        }
        
        public string E130132 {
            get {
                return this.e130132Field;
            }
            set {
                this.e130132Field = value;
            }
        }
        
        public string E130133 {
            get {
                return this.e130133Field;
            }
            set {
                this.e130133Field = value;
            }
        }
        
        public string E130134 {
            get {
                return this.e130134Field;
            }
            set {
                this.e130134Field = value;
            }
        }
        
        public string E130135 {
            get {
                return this.e130135Field;
            }
            set {
                this.e130135Field = value;
            }
        }
        
        public string E130136 {
            get {
                return this.e130136Field;
            }
            set {
                this.e130136Field = value;
            }
        }
        
        public string E130139 {
            get {
                return this.e130139Field;
            }
            set {
                this.e130139Field = value;
            }
        }
        
        public string E130140 {
            get {
                return this.e130140Field;
            }
            set {
                this.e130140Field = value;
            }
        }
        
        public string E130141 {
            get {
                return this.e130141Field;
            }
            set {
                this.e130141Field = value;
            }
        }
        
        public string E130142 {
            get {
                return this.e130142Field;
            }
            set {
                this.e130142Field = value;
            }
        }
        
        public string E130143 {
            get {
                return this.e130143Field;
            }
            set {
                this.e130143Field = value;
            }
        }
        
        public string E130155 {
            get {
                return this.e130155Field;
            }
            set {
                this.e130155Field = value;
            }
        }
        
        public string E130156 {
            get {
                return this.e130156Field;
            }
            set {
                this.e130156Field = value;
            }
        }
        
        public string E130301 {
            get {
                return this.e130301Field;
            }
            set {
                this.e130301Field = value;
            }
        }
        
        public string E130033 {
            get {
                return this.e130033Field;
            }
            set {
                this.e130033Field = value;
            }
        }
        
        public string E130138 {
            get {
                return this.e130138Field;
            }
            set {
                this.e130138Field = value;
            }
        }
        
        public string E130145 {
            get {
                return this.e130145Field;
            }
            set {
                this.e130145Field = value;
            }
        }
        
        public string E130146 {
            get {
                return this.e130146Field;
            }
            set {
                this.e130146Field = value;
            }
        }
        
        public string E130147 {
            get {
                return this.e130147Field;
            }
            set {
                this.e130147Field = value;
            }
        }
        
        public string E130149 {
            get {
                return this.e130149Field;
            }
            set {
                this.e130149Field = value;
            }
        }
        
        public string E130403 {
            get {
                return this.e130403Field;
            }
            set {
                this.e130403Field = value;
            }
        }
        
        public string E130404 {
            get {
                return this.e130404Field;
            }
            set {
                this.e130404Field = value;
            }
        }
        
        public string E130405 {
            get {
                return this.e130405Field;
            }
            set {
                this.e130405Field = value;
            }
        }
        
        public string E130406 {
            get {
                return this.e130406Field;
            }
            set {
                this.e130406Field = value;
            }
        }
        
        public string E130407 {
            get {
                return this.e130407Field;
            }
            set {
                this.e130407Field = value;
            }
        }
        
        public string E130408 {
            get {
                return this.e130408Field;
            }
            set {
                this.e130408Field = value;
            }
        }
        
        public string E130409 {
            get {
                return this.e130409Field;
            }
            set {
                this.e130409Field = value;
            }
        }
        
        public string E130411 {
            get {
                return this.e130411Field;
            }
            set {
                this.e130411Field = value;
            }
        }
        
        public string E130412 {
            get {
                return this.e130412Field;
            }
            set {
                this.e130412Field = value;
            }
        }
        
        public string E130413 {
            get {
                return this.e130413Field;
            }
            set {
                this.e130413Field = value;
            }
        }
        
        public string E130425 {
            get {
                return this.e130425Field;
            }
            set {
                this.e130425Field = value;
            }
        }
        
        public string E130427 {
            get {
                return this.e130427Field;
            }
            set {
                this.e130427Field = value;
            }
        }
        
        public string E130470 {
            get {
                return this.e130470Field;
            }
            set {
                this.e130470Field = value;
            }
        }
        
        public string E130471 {
            get {
                return this.e130471Field;
            }
            set {
                this.e130471Field = value;
            }
        }
        
        public string E130474 {
            get {
                return this.e130474Field;
            }
            set {
                this.e130474Field = value;
            }
        }
        
        public string E130475 {
            get {
                return this.e130475Field;
            }
            set {
                this.e130475Field = value;
            }
        }
        
        public string E130479 {
            get {
                return this.e130479Field;
            }
            set {
                this.e130479Field = value;
            }
        }
        
        public string E130480 {
            get {
                return this.e130480Field;
            }
            set {
                this.e130480Field = value;
            }
        }
        
        public string E130555 {
            get {
                return this.e130555Field;
            }
            set {
                this.e130555Field = value;
            }
        }
        
        public string E130556 {
            get {
                return this.e130556Field;
            }
            set {
                this.e130556Field = value;
            }
        }
        
        public string E130557 {
            get {
                return this.e130557Field;
            }
            set {
                this.e130557Field = value;
            }
        }
        
        public string E130558 {
            get {
                return this.e130558Field;
            }
            set {
                this.e130558Field = value;
            }
        }
        
        public string E130579 {
            get {
                return this.e130579Field;
            }
            set {
                this.e130579Field = value;
            }
        }
        
        public string E130727 {
            get {
                return this.e130727Field;
            }
            set {
                this.e130727Field = value;
            }
        }
        
        public string E130728 {
            get {
                return this.e130728Field;
            }
            set {
                this.e130728Field = value;
            }
        }
        
        public string E130729 {
            get {
                return this.e130729Field;
            }
            set {
                this.e130729Field = value;
            }
        }
        
        public string E130639 {
            get {
                return this.e130639Field;
            }
            set {
                this.e130639Field = value;
            }
        }
        
        public string E130589 {
            get {
                return this.e130589Field;
            }
            set {
                this.e130589Field = value;
            }
        }
        
        public string E130590 {
            get {
                return this.e130590Field;
            }
            set {
                this.e130590Field = value;
            }
        }
        
        public string ErrCde {
            get {
                return this.errCdeField;
            }
            set {
                this.errCdeField = value;
            }
        }
        
        public string ErrResnCde {
            get {
                return this.errResnCdeField;
            }
            set {
                this.errResnCdeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ApplMsg", IsNullable=false)]
        public MtvnSvcResSvcMsgDataCBNewCrdAcctResDataApplMsg[] ApplMsgLst {
            get {
                return this.applMsgLstField;
            }
            set {
                this.applMsgLstField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="mtvnCWCBNewCrdAcctResData")]
    public class MtvnSvcResSvcMsgDataCBNewCrdAcctResDataApplMsg {
        
        private string applMsgApplIdField;
        
        private string applMsgNbrField;
        
        private string applMsgTxtField;
        
        private string applMsgErrIndField;
        
        private string applMsgFldField;
        
        public string ApplMsgApplId {
            get {
                return this.applMsgApplIdField;
            }
            set {
                this.applMsgApplIdField = value;
            }
        }
        
        public string ApplMsgNbr {
            get {
                return this.applMsgNbrField;
            }
            set {
                this.applMsgNbrField = value;
            }
        }
        
        public string ApplMsgTxt {
            get {
                return this.applMsgTxtField;
            }
            set {
                this.applMsgTxtField = value;
            }
        }
        
        public string ApplMsgErrInd {
            get {
                return this.applMsgErrIndField;
            }
            set {
                this.applMsgErrIndField = value;
            }
        }
        
        public string ApplMsgFld {
            get {
                return this.applMsgFldField;
            }
            set {
                this.applMsgFldField = value;
            }
        }
    }
}
