/*
 * Base request contract that identifies a calling client by id, EFIN, IP address, product id and
 * client hash; the ack, package and connect requests derive from it. ToString builds a one-line
 * log summary, and subclasses extend it by calling base.ToString() first. ToStrFormat quotes
 * strings and prints nulls as the word null, so an empty value can be told apart from a missing
 * one.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class ClientInfo
    {
        public ClientInfo()
        {
            // ClientHash starts as an empty string rather than null.
            ClientHash = "";
        }

        [DataMember]
        public int ClientId { get; set; }

        /// <summary>
        /// EFIN number the client is sending the the request
        /// </summary>
        [DataMember]
        public string Efin { get; set; }

        /// <summary>
        /// IP Address calling the service
        /// </summary>
        [DataMember]
        public string IPAddress { get; set; }

        /// <summary>
        /// Id of product calling the service
        /// </summary>
        [DataMember]
        public int ProductId { get; set; }

        [DataMember]
        public string ClientHash { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // GetType() returns the runtime type, so a derived request prints its own name, for
            // example [AckRequest].
            sb.AppendFormat("[{0}] ", GetType().Name);

            // Formatting errors are swallowed. ClientHash is never printed.
            try
            {
                sb.AppendFormat("ClientId: {0}, ", ClientId);
                sb.AppendFormat("Efin: {0}, ", ToStrFormat(Efin));
                sb.AppendFormat("IpAddress: {0}, ", ToStrFormat(IPAddress));
                // ProductId is an int, so ToStrFormat prints it without quotes.
                sb.AppendFormat("ProductId: {0}, ", ToStrFormat(ProductId));
            }
            catch (Exception) { }

            return sb.ToString();
        }

        /// <summary>
        /// For example, null gives null, "" gives "", "123" gives "123" in quotes, and 7 gives 7.
        /// </summary>
        protected string ToStrFormat(object objVal)
        {
            if (objVal == null)
            {
                return "null";
            }

            var t = objVal.GetType();
            // The type check is exact, so only string values get quoted.
            if (t == typeof(string))
            {
                return "\"" + (string)objVal + "\"";
            }

            return objVal.ToString();
        }
    }
}
