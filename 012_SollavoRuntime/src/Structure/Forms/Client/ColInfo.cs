/*
 * Serializable column description carrying an id, width, hidden flag and format id, with the
 * member order fixed by the Order values. Format is excluded from the data contract, so it is not
 * written with the other members.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    [DataContract]
    [DebuggerDisplay("Col(Id:{Id}, Width:{Width})")]
    public class ColInfo
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }

        [DataMember(Order = 2)]
        public int Width { get; set; }

        [DataMember(Order = 3)]
        public bool IsHidden { get; set; }

        [DataMember(Order = 4)]
        public int FormatId { get; set; }

        /// <summary>
        /// Full path of column named formatting
        /// </summary>
        [IgnoreDataMember]
        public string Format { get; set; }
    }
}
