#pragma warning disable 1591

// Types of the audit-trail-1-1 schema that the generated classes use and that the repository lacks,
// written from those callers (field and array types; no members are used).
namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    
    public partial class AuditTrail {
    }
    
    public partial class AuthenticationCerdentialSetActionType {
    }
    
    public partial class CertificateIssuedActionType {
    }
    
    public partial class CertificateRevokedActionType {
    }
    
    public partial class DelegateSigningActionType {
    }
    
    public partial class DigestType {
    }
    
    public partial class DocSetDescriptorType {
    }
    
    public partial class DocSetOptInActionType {
    }
    
    public partial class DocumentAddedActionType {
    }
    
    public partial class DocumentDeletedActionType {
    }
    
    public partial class DocumentPresentedActionType {
    }
    
    public partial class EmailSentActionType {
    }
    
    public partial class EsignConsentAcceptedActionType {
    }
    
    public partial class EsignConsentPresentedActionType {
    }
    
    public partial class EsignConsentRefusedActionType {
    }
    
    public partial class IdentityVerificationRuleType {
    }
    
    public partial class OptedOutActionType {
    }
    
    public partial class PartyAddedActionType {
    }
    
    public partial class PartyDeletedActionType {
    }
    
    public partial class PartyDescriptorType {
    }
    
    public partial class QuestionDescriptorType {
    }
    
    public partial class SignatureReasonType {
    }
    
    public partial class TransactionCancelledActionType {
    }
    
    public partial class TransactionCompletedActionType {
    }
    
    public partial class TransactionExpiredActionType {
    }
    
    public partial class TransactionResumedActionType {
    }
    
    public partial class TransactionSuspendedActionType {
    }
    
    public partial class UpdatedFieldsTypeField {
    }
    
    public partial class UserAuthenticationQAType {
    }
    
    public partial class ViewingAcknowledgedActionType {
    }
}
