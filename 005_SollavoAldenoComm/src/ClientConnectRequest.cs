/*
 * Connect request that adds the client's software version and its list of preparer EFINs to the
 * shared client identity fields.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class ClientConnectRequest : ClientInfo
    {
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// A list of preparer EFINs attached to this client
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<string> PreparerEFINs { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            // Formatting errors are swallowed, and whatever text was built so far is returned.
            try
            {
                result.Append(base.ToString()).Append(", ");

                // A null list prints as empty parentheses; otherwise the entries are comma-joined,
                // so "111" and "222" print as (111, 222).
                var preparers = PreparerEFINs == null ? string.Empty : string.Join(", ", PreparerEFINs);
                result.AppendFormat("Version: {0}, ", Version);
                result.AppendFormat("PreparerEFINs: ({0})", preparers);
            }
            catch (Exception) { }

            return result.ToString();
        }
    }
}
