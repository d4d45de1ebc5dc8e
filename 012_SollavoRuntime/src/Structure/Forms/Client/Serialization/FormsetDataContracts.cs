/*
 * Data contracts for a serialized formset. A FormsetData root holds its id, name and value
 * variables, separated-form entries and forms. Each form holds a version, master and table names,
 * sheets and arrays. An array records its row and column counts, named columns and records, and
 * each record places one value at a row and column index. Order values fix the member order in the
 * serialized form.
 */
using System.Runtime.Serialization;

namespace Sollavo.Runtime.Structure.Forms.Client.Serialization
{
    [DataContract]
    public class ArrayColData
    {
        [DataMember(Order = 1)]
        public int Index { get; set; }

        [DataMember(Order = 2)]
        public string Name { get; set; }
    }

    [DataContract]
    public class ArrayData
    {
        /// <summary>
        /// Type, Location and later Value are declared as object, so any concrete type stored in
        /// them must be one the serializer can resolve when writing and reading.
        /// </summary>
        [DataMember(Order = 1)]
        public object Type { get; set; }

        [DataMember(Order = 2)]
        public object Location { get; set; }

        [DataMember(Order = 3)]
        public int Rows { get; set; }

        [DataMember(Order = 4)]
        public int Cols { get; set; }

        /// <summary>
        /// Each column entry pairs an index with a name.
        /// </summary>
        [DataMember(Order = 5)]
        public ArrayColData[] Columns { get; set; }

        [DataMember(Order = 6)]
        public ArrayRecordData[] Records { get; set; }

        [DataMember(Order = 7)]
        public string Name { get; set; }

        [DataMember(Order = 8)]
        public uint IdNum { get; set; }
    }

    [DataContract]
    public class ArrayRecordData
    {
        [DataMember(Order = 1)]
        public int RowIndex { get; set; }

        [DataMember(Order = 2)]
        public int ColIndex { get; set; }

        [DataMember(Order = 3)]
        public object Value { get; set; }
    }

    [DataContract]
    public class FormsetVarData
    {
        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string Value { get; set; }
    }

    [DataContract]
    public class FormData
    {
        [DataMember(Order = 1)]
        public int Version { get; set; }

        [DataMember(Order = 2)]
        public string MasterName { get; set; }

        [DataMember(Order = 3)]
        public string TableName { get; set; }

        [DataMember(Order = 4)]
        public SheetData[] Sheets { get; set; }

        [DataMember(Order = 5)]
        public ArrayData[] Arrays { get; set; }
    }

    [DataContract]
    public class FormsetData
    {
        [DataMember(Order = 1)]
        public FormsetId Id { get; set; }

        [DataMember(Order = 2)]
        public FormsetVarData[] Vars { get; set; }

        /// <summary>
        /// These separated-form entries sit beside the forms themselves and carry only a version
        /// and a master name each.
        /// </summary>
        [DataMember(Order = 3)]
        public SeparatedFormsData[] SeparatedFormsInformation { get; set; }

        [DataMember(Order = 4)]
        public FormData[] Forms { get; set; }
    }
}
