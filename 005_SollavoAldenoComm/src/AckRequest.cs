/*
 * Request for the acknowledgement and download calls. It takes the caller's identity fields from
 * ClientInfo and adds the request type, an optional high-water mark and optional e-file ids.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class AckRequest : ClientInfo
    {
        private AckRequestType _type;

        [DataMember]
        public AckRequestType Type
        {
            get { return _type; }
            set
            {
                _type = value;
            }
        }

        [DataMember]
        public DateTime? HighWaterMark { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is false, a null array is left out of the serialized message.
        /// </summary>
        [DataMember(Name = "EfileIds", IsRequired = false, EmitDefaultValue = false)]
        public string[] EfileIds { get; set; }

        /// <summary>
        /// Extends the base summary with the type and high-water mark; EfileIds are not printed.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat(base.ToString())
            .Append(", ")
            .AppendFormat("AckRequestType: {0}, ", _type)
            .AppendFormat("Highwatermark: {0} ", HighWaterMark);

            return sb.ToString();
        }
    }
}
