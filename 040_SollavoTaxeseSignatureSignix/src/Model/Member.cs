namespace Sollavo.Taxes.eSignature.Signix.Model
{
    /// <summary>
    /// A client or signer of a request; MemberExtensions reads how the member signs.
    /// </summary>
    public class Member
    {
        public SignerType SignerType { get; set; }
    }
}
