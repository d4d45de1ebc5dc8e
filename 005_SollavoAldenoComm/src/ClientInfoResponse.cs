/*
 * Base reply contract with client and system status, a success flag and an error message,
 * inherited by the ack, submission, connect and update responses. A new reply starts out
 * successful with both statuses Unknown. SetFailure turns it into a failure and builds the message
 * from the exception.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class ClientInfoResponse
    {
        public ClientInfoResponse()
        {
            ClientStatus = ClientStatus.Unknown;
            SystemStatus = SystemStatus.Unknown;

            // Replies count as successful by default, so a failure is only reported if SetFailure
            // is called or the flag is cleared.
            OperationSuccessful = true;
            OperationErrorMessage = null;
        }

        [DataMember]
        public ClientStatus ClientStatus { get; set; }

        [DataMember]
        public SystemStatus SystemStatus { get; set; }

        [DataMember]
        public bool OperationSuccessful { get; set; }

        [DataMember]
        public string OperationErrorMessage { get; set; }

        public void SetFailure(Exception ex)
        {
            OperationSuccessful = false;
            // For example, InvalidOperationException("Busy") gives "[InvalidOperationException]
            // Busy".
            OperationErrorMessage = string.Format("[{0}] {1}", ex.GetType().Name, ex.Message);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendFormat("[{0}] ", GetType().Name);
            sb.AppendFormat("ClientStatus: {0}, ", this.ClientStatus);
            sb.AppendFormat("SystemStatus: {0}, ", this.SystemStatus);
            sb.AppendFormat("OperationSuccessful: {0}, ", this.OperationSuccessful);

            // The error message is logged only when the operation failed.
            if (OperationSuccessful == false)
            {
                sb.AppendFormat("OperationErrorMessage: {0}", ToStrFormat(OperationErrorMessage));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same formatter as ClientInfo's, because the two classes share no base type: null gives
        /// null, strings are quoted and anything else uses its own ToString.
        /// </summary>
        protected string ToStrFormat(object objVal)
        {
            if (objVal == null)
            {
                return "null";
            }

            var t = objVal.GetType();
            if (t == typeof(string))
            {
                return "\"" + (string)objVal + "\"";
            }

            return objVal.ToString();
        }
    }
}
