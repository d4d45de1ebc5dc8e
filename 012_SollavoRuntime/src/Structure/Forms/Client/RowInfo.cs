/*
 * Serializable row description carrying an id, height, hidden flag and format id in a fixed member
 * order. Format is left out of the data contract, and the constructor starts it as an empty string
 * instead of null.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    [DataContract]
    [DebuggerDisplay("Row(Id:{Id}, Height:{Height})")]
    public class RowInfo
    {
        public RowInfo()
        {
            Format = string.Empty;
        }

        [DataMember(Order = 1)]
        public int Id { get; set; }

        [DataMember(Order = 2)]
        public int Height { get; set; }

        [DataMember(Order = 3)]
        public bool IsHidden { get; set; }

        [DataMember(Order = 4)]
        public int FormatId { get; set; }

        /// <summary>
        /// Full path of row named formatting
        /// </summary>
        [IgnoreDataMember]
        public string Format { get; set; }
    }
}
