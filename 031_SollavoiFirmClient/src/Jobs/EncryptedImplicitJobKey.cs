/*
 * A job key whose query text is encrypted with an ICryptography and sent as a single URL-encoded
 * data parameter.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    using Security;
    using System.Net;

    public class EncryptedImplicitJobKey : ImplicitJobKey
    {
        private readonly ICryptography _crypto;

        public EncryptedImplicitJobKey(ICryptography crypto, ImplicitJobKey jobKey)
            : base(jobKey.Tin, jobKey.PeriodEndDate, jobKey.TaxReturnTypeId)
        {
            _crypto = crypto;
        }

        /// <summary>
        /// URL encoding keeps the Base64 characters '+', '/' and '=' intact inside a query string.
        /// </summary>
        public override string ToString()
        {
            return "data=" + WebUtility.UrlEncode(_crypto.EncryptString(base.ToString()));
        }
    }
}
