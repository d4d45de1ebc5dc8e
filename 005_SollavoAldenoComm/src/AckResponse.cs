/*
 * Reply to an acknowledgement or download request. It adds a request status, a download id, the
 * returned bytes with their SHA-256 hex hash, a file name, a high-water mark and the client id to
 * the shared response status fields. Assigning ResponseData through its setter also rewrites Hash,
 * so whichever of the two is assigned last decides the stored hash.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class AckResponse : ClientInfoResponse
    {
        private byte[] _ResponseData;

        [DataMember]
        public bool AdditionalDataAvailable { get; set; }

        [DataMember]
        public RequestStatus RequestStatus { get; set; }

        [DataMember]
        public string RequestStatusDetail { get; set; }

        [DataMember]
        public long DownloadId { get; set; }

        [DataMember]
        public byte[] ResponseData 
        { 
            get
            {
                return this._ResponseData;
            }
            // Null bytes give an empty Hash, because ComputeHash returns "" for null; clearing the
            // data therefore also clears the hash.
            set
            {
                this._ResponseData = value;
                this.Hash = this._ResponseData.ComputeHash();
            }
        }

        [DataMember]
        public string Hash { get; set; }

        [DataMember]
        public string ResponseDataFileName { get; set; }

        [DataMember]
        public DateTime? HighWaterMark { get; set; }

        [DataMember]
        public int ClientId { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // Any exception while formatting is swallowed, and the text built up to that point is
            // returned.
            try
            {
                sb.AppendFormat(base.ToString())
                .Append(", ");

                sb.AppendFormat("ClientId: {0}, ", ClientId);
                sb.AppendFormat("AdditionalDataAvailable: {0}, ", AdditionalDataAvailable);
                sb.AppendFormat("RequestStatus: {0}, ", this.RequestStatus);
                sb.AppendFormat("RequestStatusDetail: {0}, ", ToStrFormat(RequestStatusDetail));
                sb.AppendFormat("DownloadId: {0}, ", DownloadId);
                sb.AppendFormat("Hash: {0}, ", ToStrFormat(Hash));
                sb.AppendFormat("ResponseData: ");
                // Only the byte count is logged, never the contents; null is printed as the word
                // null.
                if (ResponseData == null)
                {
                    sb.AppendFormat("null, ");
                }
                else
                {
                    sb.AppendFormat("Length: {0}, ", ResponseData.Length);
                }
                // HighWaterMark is not part of this summary.
                sb.AppendFormat("ResponseDataInfo: {0} ", ToStrFormat(ResponseDataFileName));

            }
            catch (Exception) { }

            return sb.ToString();
        }
    }
}
