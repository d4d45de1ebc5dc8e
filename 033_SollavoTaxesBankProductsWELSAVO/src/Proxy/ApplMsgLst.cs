/*
 * Declares XML-serializable shapes for a list of application messages in a service response.
 * ApplMsgLst wraps an array of ApplMsg, and each ApplMsg carries five strings matching the five
 * values of a CBResponseError.
 */
using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
    /// <summary>
    /// Marked as an XML root so a document whose root element is this list can be deserialized
    /// directly, not only as a nested element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "mvtnSvcRes ", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mvtnSvcRes ")]
    public class ApplMsgLst
    {

        private ApplMsg[] applMsgsField;

        /// <summary>
        /// Each array item is written and read as an ApplMsg child element; with IsNullable false,
        /// a null entry is skipped on write instead of being emitted with xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("ApplMsg", IsNullable = false)]
        public ApplMsg[] ApplMsgs
        {
            get
            {
                return this.applMsgsField;
            }
            set
            {
                this.applMsgsField = value;
            }
        }
    }

    /// <summary>
    /// Every member is a plain string with no attribute, so each maps to a child element of the
    /// same name, and an absent element leaves that member null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWCBNewCrdAcctResData")]
    public class ApplMsg
    {

        private string applMsgApplIdField;

        private string applMsgNbrField;

        private string applMsgTxtField;

        private string applMsgErrIndField;

        private string applMsgFldField;

        public string ApplMsgApplId
        {
            get
            {
                return this.applMsgApplIdField;
            }
            set
            {
                this.applMsgApplIdField = value;
            }
        }

        public string ApplMsgNbr
        {
            get
            {
                return this.applMsgNbrField;
            }
            set
            {
                this.applMsgNbrField = value;
            }
        }

        public string ApplMsgTxt
        {
            get
            {
                return this.applMsgTxtField;
            }
            set
            {
                this.applMsgTxtField = value;
            }
        }

        public string ApplMsgErrInd
        {
            get
            {
                return this.applMsgErrIndField;
            }
            set
            {
                this.applMsgErrIndField = value;
            }
        }

        public string ApplMsgFld
        {
            get
            {
                return this.applMsgFldField;
            }
            set
            {
                this.applMsgFldField = value;
            }
        }
    }
}
