/*
 * Wraps another IPrintClient so that sending a request, polling its status and fetching its
 * response each run inside an Impersonator built from the stored user name, password and domain.
 * The using block disposes that Impersonator once the forwarded call returns or throws, so each
 * call gets its own scope.
 */
using System;

using FenteDor.Core;

namespace FenteDor.Taxes.Printing
{
    public class ImpersonatedPrintClient : IPrintClient
    {
        private string UserName { get; set; }
        private string Password { get; set; }
        private string Domain { get; set; }
        private IPrintClient PrintClient { get; set; }

        /// <summary>
        /// The constructor takes domain first, but each Impersonator is built as user name,
        /// password, domain, so keep that order if either signature changes.
        /// </summary>
        public ImpersonatedPrintClient(string domain, string userName, string password, IPrintClient printClient)
        {
            this.UserName = userName;
            this.Password = password;
            this.Domain = domain;
            this.PrintClient = printClient;
        }

        #region IPrintClient Members

        public void SendRequest(PrintRequest request)
        {
            using (new Impersonator(this.UserName, this.Password, this.Domain))
            {
                this.PrintClient.SendRequest(request);
            }
        }


        public PrintRequestStatus GetRequestStatus(Guid requestId)
        {
            using (new Impersonator(this.UserName, this.Password, this.Domain))
            {
                return this.PrintClient.GetRequestStatus(requestId);
            }
        }


        public PrintResponse GetResponse(Guid requestId)
        {
            using (new Impersonator(this.UserName, this.Password, this.Domain))
            {
                return this.PrintClient.GetResponse(requestId);
            }
        }

        #endregion
    }
}
