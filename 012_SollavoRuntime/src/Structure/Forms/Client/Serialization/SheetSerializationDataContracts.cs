/*
 * Data contracts for sheet content and separated-form entries. A sheet has a name and an array of
 * cells, and each cell gives its row, column, value, formula and format index in a fixed member
 * order.
 */
using System.Runtime.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Client.Serialization
{
    [DataContract]
    public class SeparatedFormsData
    {
        [DataMember(Order = 1)]
        public int Version { get; set; }

        [DataMember(Order = 2)]
        public string MasterName { get; set; }
    }

    /// <summary>
    /// Value and Formula are declared as object. The KnownType attribute lets ArrayIdNum instances
    /// be written and read through them.
    /// </summary>
    [KnownType(typeof(ArrayIdNum))]
    [DataContract]
    public class CellData
    {
        [DataMember(Order = 1)]
        public int Row { get; set; }

        [DataMember(Order = 2)]
        public int Col { get; set; }

        [DataMember(Order = 3)]
        public object Value { get; set; }

        [DataMember(Order = 4)]
        public object Formula { get; set; }

        [DataMember(Order = 5)]
        public int FormatIndex { get; set; }
    }

    [DataContract]
    public class SheetData
    {
        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public CellData[] Cells { get; set; }
    }
}
