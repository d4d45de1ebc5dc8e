/*
 * A read-only presentation of one matrix cell, loaded from binary and resolved through a
 * CacheContext. Formats, the bound cell id and rich text are stored as indexes and looked up from
 * Context on each access, so Context must be assigned before those members are used. The struct is
 * also its own uniform id: the sheet's id is its parent, and its cell position is the segment
 * value on the MatrixCell axis. The format-changing methods, ClearFormattedText and the
 * BoundCellId setter throw InvalidOperationException. Read and Write share one field order.
 */
using System;
using System.IO;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Records
{
	public struct MatrixCellPresentationRecord : IUniformId, IUniformIdSegment, IRecordReader, IRecordWriter, IMatrixCellPresentation
	{
		#region Private data members
		/// <summary>
		/// Holds the text and formatting spans that GetFormattedText builds from; Read and Write do
		/// not touch it, so it must be filled separately.
		/// </summary>
		public FormattedTextRecord FormattedTextRecord;
		private IFormattedText _formattedText;

		/// <summary>
		/// Index into the format tuples; CacheContext maps it to separate cell, text and value
		/// format indexes.
		/// </summary>
		public int FormatTuple;
		public int BindingId;
		/// <summary>
		/// A negative value means the cell has no formatted text.
		/// </summary>
		public int FormattedTextId;

		private int _taborder;
		private int _presentationgroupid;
		private CellPresentationType _presentationtypehint;
		private CellPresentationLockState _lockstate;
		private MatrixPos _cellposition;
		private bool _ismerged;
		private bool _ismergedhead;
		private MatrixRange _mergedrange;

		#endregion

		internal CacheContext Context { private get; set; }

		/// <summary>
		/// The record is its own id; because it is a struct, returning this boxes a copy, and later
		/// changes to the original are not seen through that copy.
		/// </summary>
		public IUniformId UniformId => this;

		public INavigableByUniformId ParentNavigator { get { return this.Sheet; } }

		public IHasUniformId GetChild(IUniformIdSegment segment)
			{ throw new InvalidOperationException(); }

		#region IMatrixCellPresentation Members

		public ISheetPresentation Sheet { get; set; }
		
		/// <summary>
		/// Passing true makes FormatTuple a tuple index rather than a direct cell format index.
		/// </summary>
		public ICellFormat CellFormat { get { return Context.GetCellFormat(FormatTuple, true); } }

		public TextFormat TextFormat { get { return Context.GetTextFormat(FormatTuple, true); } }

		public ValueFormat ValueFormat { get { return Context.GetValueFormat(FormatTuple, true); } }

		public IUniformId BoundCellId
		{
			get { return Context.GetUniformId(BindingId); }
			set { throw new InvalidOperationException();}
		}

		public void SetCellFormatByIndex(int idx)
		{
			throw new InvalidOperationException();
		}

		public void ApplyCellFormat(CellFormatDelta format)
		{
			throw new InvalidOperationException();
		}

		public void ApplyTextFormat(TextFormatDelta format)
		{
			throw new InvalidOperationException();
		}

		public void ApplyValueFormat(ValueFormatDelta format)
		{
			throw new InvalidOperationException();
		}

		public IFormattedText GetFormattedText(bool createIfNotFound)
		{
			// The first build is cached in _formattedText, but only in whichever copy of the
			// struct made the call.
			if (_formattedText != null)
				return _formattedText;

			// This record cannot create text, so asking for creation on a cell without a text id
			// throws; without the flag, the same case returns null.
			if (createIfNotFound && FormattedTextId < 0)
				throw new InvalidOperationException();

			if (FormattedTextId < 0) 
				return null;

			var formattedText = new FormattedText();
			formattedText.Text = this.FormattedTextRecord.Text;
			for(int i = 0; i < this.FormattedTextRecord.Formatting.Length; i++ )
			{
				var textFormatSpan = this.FormattedTextRecord.Formatting[i];
				// A span's TextFormat is a direct text-format index (flag false), unlike the tuple
				// index that the TextFormat property uses; e.g. a span with TextFormat 2 gets text
				// format 2 from Start to End.
				formattedText.ApplyFormat(textFormatSpan.Start, textFormatSpan.End, this.Context.GetTextFormat(textFormatSpan.TextFormat, false));
			}

			_formattedText = formattedText;

			return _formattedText;
		}

		public void ClearFormattedText()
		{
			throw new InvalidOperationException();
		}

		public bool Watched
		{
			get;
			set;
		}

		public void SetCellFormat(ICellFormat cellFormat)
		{
			throw new InvalidOperationException();
		}

		public ColFormat Column
		{
			// Column and row formats come from the sheet at this cell's position, so Sheet must be
			// set.
			get { return this.Sheet.ColFormats.GetFormat(this.CellPosition.Column); }
		}

		public RowFormat Row
		{
			get { return this.Sheet.RowFormats.GetFormat(this.CellPosition.Row); }
		}
		#endregion

		#region IUniformId Members

		public bool Equals(IUniformId other)
		{
			// Equality and ordering go by path (the sheet's id, then the cell position), as the
			// other ids compare.
			return this.IsEqualTo(other);
		}

		public int CompareTo(IUniformId other)
		{
			return UniformIdExtensions.CompareTo(this, other);
		}

		public IUniformId Parent
		{
			get { return Sheet.UniformId; }
		}

		public IUniformIdSegment Segment
		{
			get { return this; }
		}
		
		public IUniformId CreateChildId(IUniformIdSegment segment)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region IUniformIdSegment Members

		public UniformIdAxis Axis { get { return FormsetUniformIdAxis.MatrixCell; } }

		public object Value { get { return CellPosition; } }

		public T GetValue<T>()
		{
			// The value is the boxed cell position, so GetValue<MatrixPos> returns it and a type
			// it cannot be cast to throws InvalidCastException.
			return (T)Value;
		}

		#endregion

		#region ICellPresentation Members

		public int TabOrder
		{
			get { return _taborder; }
			set { _taborder = value; }
		}

		public int PresentationGroupId
		{
			get { return _presentationgroupid; }
			set { _presentationgroupid = value; }
		}

		public CellPresentationType PresentationTypeHint
		{
			get { return _presentationtypehint; }
			set { _presentationtypehint = value; }
		}

		public CellPresentationLockState LockState
		{
			get { return _lockstate; }
			set { _lockstate = value; }
		}
		
		public MatrixPos CellPosition
		{
			get { return _cellposition; }
			set { _cellposition = value; }
		}

		public bool IsMerged
		{
			get { return _ismerged; }
			set { _ismerged = value; }
		}

		public bool IsMergedHead
		{
			get { return _ismergedhead; }
			set { _ismergedhead = value; }
		}

		public MatrixRange MergedRange
		{
			get { return _mergedrange; }
			set { _mergedrange = value; }
		}
		#endregion

		#region IRecordReader Members

		/// <summary>
		/// Reads the entity information from the reader.
		/// </summary>
		/// <param name="reader">The reader to read the information from.</param>
		public void Read(BinaryReader reader)
		{
			// Must mirror Write: tab order, group id, format tuple, binding id, type hint, lock
			// state, text id, position, the two merge flags, then the merged range.
			_taborder = reader.Read7BitEncodedInt();
			_presentationgroupid = reader.Read7BitEncodedInt();
			FormatTuple = reader.Read7BitEncodedInt();
			BindingId = reader.Read7BitEncodedInt();
			_presentationtypehint = (CellPresentationType)reader.Read7BitEncodedInt();
			_lockstate = (CellPresentationLockState)reader.Read7BitEncodedInt();
			FormattedTextId = reader.Read7BitEncodedInt();
			_cellposition = reader.ReadMatrixPos();
			_ismerged = reader.ReadBoolean();
			_ismergedhead = reader.ReadBoolean();
			_mergedrange = reader.ReadMatrixRange();
		}

		#endregion

		#region IRecordWriter Members

		/// <summary>
		/// Writes the entity information into the writer.
		/// </summary>
		/// <param name="writer">The writer to write the information to.</param>
		public void Write(BinaryWriter writer)
		{
			writer.Write7BitEncodedInt(_taborder);
			writer.Write7BitEncodedInt(_presentationgroupid);

			writer.Write7BitEncodedInt(FormatTuple);
			writer.Write7BitEncodedInt(BindingId);
			writer.Write7BitEncodedInt((int)_presentationtypehint);
			writer.Write7BitEncodedInt((int)_lockstate);
			writer.Write7BitEncodedInt(FormattedTextId);

			writer.Write(_cellposition);
			writer.Write(_ismerged);
			writer.Write(_ismergedhead);
			writer.Write(_mergedrange);
		}
		#endregion
	}
}
