/*
 * Submission payload that adds the data bytes and their SHA-256 hex hash to the client identity
 * fields.
 */
using System.Runtime.Serialization;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class PackageInfo : ClientInfo
    {
        private byte[] _data;

        [DataMember]
        public byte[] Data
        {
            get
            {
                return this._data;
            }
            // Assigning Data rewrites Hash; null data gives an empty hash, and setting Hash
            // directly afterwards overrides it.
            set
            {
                this._data = value;
                this.Hash = this._data.ComputeHash();
            }
        }

        [DataMember]
        public string Hash { get; set; }
    }
}
