/*
 * Declares partial proxy classes for the sdddc-1-1 schema in the Signix proxy namespace. The
 * submit-document reply holds a status block, with a numeric code and a description, and a data
 * part. The other classes declare no members here. Because every class is partial, any other
 * declaration of the same class in this namespace merges with it into one type. Warning 1591 is
 * turned off because these public members have no XML doc comments.
 */
#pragma warning disable 1591

// Types of the sdddc-1-1 schema that the generated classes and the response wrapper use and that the
// repository lacks, written from those callers: only the members they use.
namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    
    public partial class SubmitDocumentRsType {
        
        /// <summary>
        /// Has no initializer here, so the reply's status stays null until something assigns it.
        /// </summary>
        private ResponseStatusType statusField;
        
        /// <summary>
        /// Callers read StatusCode and StatusDesc through this, so they must check it for null
        /// first.
        /// </summary>
        public ResponseStatusType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <summary>
        /// Has no initializer here, so the reply's data stays null until it is set.
        /// </summary>
        private SubmitDocumentRsDataType dataField;
        
        public SubmitDocumentRsDataType Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
    
    public partial class ResponseStatusType {
        
        /// <summary>
        /// An int, so a status that is never set reads as 0.
        /// </summary>
        private int statusCodeField;
        
        public int StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        /// <summary>
        /// Stays null, not empty, when no description is set.
        /// </summary>
        private string statusDescField;
        
        public string StatusDesc {
            get {
                return this.statusDescField;
            }
            set {
                this.statusDescField = value;
            }
        }
    }
    
    public partial class ActionRqDataType {
    }
    
    public partial class AuditTrailQueryType {
    }
    
    public partial class CheckMemberRegistrationCustInfoType {
    }
    
    public partial class CheckMemberRegistrationResponseStatusType {
    }
    
    public partial class CheckMemberRegistrationRsDataTypeMemberInfo {
    }
    
    public partial class CheckRegistrationMemberInfoType {
    }
    
    public partial class ClientPreferenceType {
    }
    
    public partial class ConfirmDownloadRqDataType {
    }
    
    public partial class CurrentMemberType {
    }
    
    public partial class CustInfoType {
    }
    
    public partial class DocSubsetType {
    }
    
    public partial class FormType {
    }
    
    public partial class FormWithActionSpecificationsType {
    }
    
    public partial class GetAccessTokenRqDataType {
    }
    
    public partial class GetAuditTrailResponseTypeData {
    }
    
    public partial class MemberInfoTypeAllowedSigningModes {
    }
    
    public partial class QueryDocumentStatusRqDataType {
    }
    
    public partial class SubmitDocumentCustInfoType {
    }
    
    public partial class SubmitDocumentRqType {
    }
}
