namespace Sollavo.Taxes.eSignature.Signix.Proxy
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:signix-common-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum SdddcServiceType {
        
        /// <remarks/>
        SDD,
        
        /// <remarks/>
        SDDDC,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:signix-common-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum YesNoType {
        
        /// <remarks/>
        yes,
        
        /// <remarks/>
        no,
        
        /// <remarks/>
        @true,
        
        /// <remarks/>
        @false,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:signix-common-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum TransactionPhaseType {
        
        /// <remarks/>
        Preprocessing,
        
        /// <remarks/>
        DeliveryAndExecution,
        
        /// <remarks/>
        Complete,
        
        /// <remarks/>
        PendingDeletion,
        
        /// <remarks/>
        Purged,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:signix-common-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum DigestIdType {
        
        /// <remarks/>
        MD5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SHA-1")]
        SHA1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SHA-256")]
        SHA256,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SHA-384")]
        SHA384,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SHA-512")]
        SHA512,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:signix-common-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum IdentityTypeType {
        
        /// <remarks/>
        express,
        
        /// <remarks/>
        select,
        
        /// <remarks/>
        select_DocID,
        
        /// <remarks/>
        SelectIQ,
        
        /// <remarks/>
        SelectID,
        
        /// <remarks/>
        SelectID_DocID,
        
        /// <remarks/>
        ExpectID,
        
        /// <remarks/>
        ExpectID_DocID,
        
        /// <remarks/>
        superior,
        
        /// <remarks/>
        workgroup,
        
        /// <remarks/>
        SelectOneClick,
        
        /// <remarks/>
        SelectCascading,
        
        /// <remarks/>
        SharedSecret,
        
        /// <remarks/>
        CanadaEID,
        
        /// <remarks/>
        SelectOneClickWithQuestion,
        
        /// <remarks/>
        SelectCascadingWithQuestion,
        
        /// <remarks/>
        selectKYC,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum DeliveryTypeType {
        
        /// <remarks/>
        SDD,
        
        /// <remarks/>
        SDDDC,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum ViewIsRequiredType {
        
        /// <remarks/>
        no,
        
        /// <remarks/>
        yes,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("can-view")]
        canview,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("must-view")]
        mustview,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("must-agree")]
        mustagree,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum SignatureIsOptionalType {
        
        /// <remarks/>
        no,
        
        /// <remarks/>
        yes,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum ItemChoiceType {
        
        /// <remarks/>
        DocumentSetID,

        /// <remarks/>
        Phase,

        /// <remarks/>
        TransactionID,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum ItemChoiceType1 {
        /// <remarks/>
        DocumentSetID,

        /// <remarks/>
        TransactionID,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum ItemChoiceType2 {
        /// <remarks/>
        DocumentSetID,

        /// <remarks/>
        TransactionID,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum ItemsChoiceType {

        /// <remarks/>
        InitialLine,
        
        /// <remarks/>
        SignatureLine,
        
        /// <remarks/>
        View,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum Items1ChoiceType {

        /// <remarks/>
        Data,
        
        /// <remarks/>
        DocumentURL,
        
        /// <remarks/>
        Length,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum ItemsChoiceType3 {
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,

        /// <remarks/>
        KeyName,
        
        /// <remarks/>
        KeyValue,
        
        /// <remarks/>
        MgmtData,
        
        /// <remarks/>
        PGPData,
        
        /// <remarks/>
        RetrievalMethod,
        
        /// <remarks/>
        SPKIData,
        
        /// <remarks/>
        X509Data,
    }
}
