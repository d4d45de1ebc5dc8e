/*
 * Connect reply that adds the caller's IP address and its time, product registrations, EFIN
 * enrollments and license strings to the shared response status fields.
 */
using System;
using System.Runtime.Serialization;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class ClientConnectResponse : ClientInfoResponse
    {
        /// <summary>
        /// Both statuses are set to Unknown again, the same values the base constructor already
        /// assigns.
        /// </summary>
        public ClientConnectResponse()
        {
            SystemStatus = SystemStatus.Unknown;
            ClientStatus = ClientStatus.Unknown;
        }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public System.Collections.Generic.List<Registration> Registrations { get; set; }

        [DataMember]
        public System.Collections.Generic.List<EFINEnrollment> EFINEnrollments { get; set; }

        /// <summary>
        /// This property is not nullable, so if it is never set it holds DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime IPDateTime { get; set; }

        [DataMember]
        public System.Collections.Generic.List<string> Licenses { get; set; }
    }
}
