/*
 * Reply to a package submission that adds a submission status, detail text, a receipt and the
 * client id to the shared response fields.
 */
using System.Runtime.Serialization;
using System.Text;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class SubmissionResponse : ClientInfoResponse
    {
        [DataMember]
        public SubmissionStatus SubmissionStatus { get; set; }

        [DataMember]
        public string SubmissionStatusDetail { get; set; }

        [DataMember]
        public string SubmissionReceipt { get; set; }

        [DataMember]
        public int ClientId { get; set; }

        /// <summary>
        /// Follows the base summary. Because the base prints the error message only on failure, a
        /// successful reply looks like "... OperationSuccessful: True, , ClientId: 5, ...".
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToString()).Append(", ")
            .AppendFormat("ClientId: {0}, ", ClientId)
            .AppendFormat("SubmissionStatus: {0}, ", this.SubmissionStatus)
            .AppendFormat("SubmissionStatusDetail: {0}, ", ToStrFormat(SubmissionStatusDetail))
            .AppendFormat("SubmissionReceipt: {0}", ToStrFormat(SubmissionReceipt));

            return sb.ToString();
        }
    }
}
