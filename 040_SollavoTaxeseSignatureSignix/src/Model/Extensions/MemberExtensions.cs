namespace Sollavo.Taxes.eSignature.Signix.Model.Extensions
{
    public static class MemberExtensions
    {
        /// <summary>
        /// Returns Yes if the member is Inperson otherwise returns No
        /// </summary>
        /// <param name="member">Member client or Signer</param>
        /// <returns>Yes/No</returns>
        public static string GetInpersonAuthentication(this Member member)
        {
            // Any signer type other than Remote counts as in person, so newly added types will
            // report yes.
            if (member.SignerType != SignerType.Remote)
            {
                // The lower-case strings "yes" and "no" are the values callers receive, whatever
                // the summary's capitalisation says.
                return "yes";
            }
            else
            {
                return "no";
            }
        }
    }
}
