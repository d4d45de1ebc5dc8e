using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWCBAcctNbrGenResData")]
    public class MtvnSvcResSvcMsgDataCBAcctNbrGenResData {

        private string e130001Field;

        private string e130013Field;

        private string e130015Field;

        private string e130016Field;

        private string errCdeField;

        private string errResnCdeField;

        private MtvnSvcResSvcMsgDataCBAcctNbrGenResDataApplMsg[] applMsgLstField;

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

        [XmlArrayItem("ApplMsg", IsNullable=false)]
        public MtvnSvcResSvcMsgDataCBAcctNbrGenResDataApplMsg[] ApplMsgLst {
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWCBAcctNbrGenResData")]
    public class MtvnSvcResSvcMsgDataCBAcctNbrGenResDataApplMsg {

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
