/*
 * Holds one drop-down table setting bound to a form item and serializes it as a fixed binary
 * sequence: binding id, three flags, a mapping range, the table type, then four strings. Most
 * settings live in private fields behind plain pass-through properties, while BindingId and
 * DisplayColumns are public fields; Read and Write touch the private fields directly. Read fills
 * fields strictly in the order Write emits them, so any new field has to go in at the same
 * position in both methods.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct DropTableRecord : IRecordReader, IRecordWriter
    {
        public int BindingId;
        /// <summary>
        /// Declared first but serialized last, after Destination; its position in the byte stream
        /// is fixed by Read and Write, not by declaration order.
        /// </summary>
        public string DisplayColumns;

        private bool _limittolist;
        private bool _includeblank;
        private bool _editonly;
        private Sollavo.Core.Matrix.MatrixRange _mappingrange;
        private DropTableType _droptabletype;
        private string _returncolumn;
        private string _source;
        private string _destination;
        /// <summary>
        /// These properties add no checks; any value, including a null string, goes straight to the
        /// backing field.
        /// </summary>
        public bool LimitToList
        {
            get
            {
                return this._limittolist;
            }
            set
            {
                this._limittolist = value;
            }
        }
        public bool IncludeBlank
        {
            get
            {
                return this._includeblank;
            }
            set
            {
                this._includeblank = value;
            }
        }
        public bool EditOnly
        {
            get
            {
                return this._editonly;
            }
            set
            {
                this._editonly = value;
            }
        }
        public Sollavo.Core.Matrix.MatrixRange MappingRange
        {
            get
            {
                return this._mappingrange;
            }
            set
            {
                this._mappingrange = value;
            }
        }
        public DropTableType DropTableType
        {
            get
            {
                return this._droptabletype;
            }
            set
            {
                this._droptabletype = value;
            }
        }
        public string ReturnColumn
        {
            get
            {
                return this._returncolumn;
            }
            set
            {
                this._returncolumn = value;
            }
        }
        public string Source
        {
            get
            {
                return this._source;
            }
            set
            {
                this._source = value;
            }
        }
        public string Destination
        {
            get
            {
                return this._destination;
            }
            set
            {
                this._destination = value;
            }
        }
        public void Read(BinaryReader reader)
        {
            this.BindingId = reader.Read7BitEncodedInt();
            this._limittolist = reader.ReadBoolean();
            this._includeblank = reader.ReadBoolean();
            this._editonly = reader.ReadBoolean();
            this._mappingrange = reader.ReadMatrixRange();
            // The type travels as a 7-bit encoded int and is cast back without a range check, so a
            // number with no matching DropTableType member still loads as that raw value.
            this._droptabletype = (DropTableType)reader.Read7BitEncodedInt();
            this._returncolumn = reader.ReadString();
            this._source = reader.ReadString();
            this._destination = reader.ReadString();
            this.DisplayColumns = reader.ReadString();
        }
        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.BindingId);
            writer.Write(this._limittolist);
            writer.Write(this._includeblank);
            writer.Write(this._editonly);
            // The mapping range goes through a MatrixRange Write overload that pairs with
            // ReadMatrixRange in Read.
            writer.Write(this._mappingrange);
            writer.Write7BitEncodedInt((int)_droptabletype);
            // BinaryWriter.Write throws on a null string, so each null string here is written as
            // an empty one; after a round trip these fields hold empty strings, never null.
            if (this._returncolumn == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this._returncolumn);
            }
            if (this._source == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this._source);
            }
            if (this._destination == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this._destination);
            }
            if (this.DisplayColumns == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.DisplayColumns);
            }
        }
    }
}
