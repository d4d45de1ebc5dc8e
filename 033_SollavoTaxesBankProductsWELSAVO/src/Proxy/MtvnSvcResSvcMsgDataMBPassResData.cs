using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWMBPassResData")]
    public class MtvnSvcResSvcMsgDataMBPassResData {

        private MtvnSvcResSvcMsgDataMBPassResDataMBPasData[] mBPasDataLstField;

        private string errCdeField;

        private string errResnCdeField;

        private MtvnSvcResSvcMsgDataMBPassResDataApplMsg[] applMsgLstField;

        [System.Xml.Serialization.XmlArrayItemAttribute("MBPasData", IsNullable = false)]
        public MtvnSvcResSvcMsgDataMBPassResDataMBPasData[] MBPasDataLst {
            get {
                return this.mBPasDataLstField;
            }
            set {
                this.mBPasDataLstField = value;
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

        [System.Xml.Serialization.XmlArrayItemAttribute("ApplMsg", IsNullable = false)]
        public MtvnSvcResSvcMsgDataMBPassResDataApplMsg[] ApplMsgLst {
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWMBPassResData")]
    public class MtvnSvcResSvcMsgDataMBPassResDataMBPasData {

        private string e1005Field;

        private string e1006Field;

        private string e1007Field;

        private string e1008Field;

        private string e1009Field;

        public string E1005 {
            get {
                return this.e1005Field;
            }
            set {
                this.e1005Field = value;
            }
        }

        public string E1006 {
            get {
                return this.e1006Field;
            }
            set {
                this.e1006Field = value;
            }
        }

        public string E1007 {
            get {
                return this.e1007Field;
            }
            set {
                this.e1007Field = value;
            }
        }

        public string E1008 {
            get {
                return this.e1008Field;
            }
            set {
                this.e1008Field = value;
            }
        }

        public string E1009 {
            get {
                return this.e1009Field;
            }
            set {
                this.e1009Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWMBPassResData")]
    public class MtvnSvcResSvcMsgDataMBPassResDataApplMsg {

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
