/*
 * Wraps an active matrix cell so it can be used as a client-side cell. Row, Col and Pos are read
 * straight from the wrapped cell's position. The formula is read by unparsing the cell's formula
 * and written by parsing text into it. Navigation by uniform id goes up to the owning
 * SheetAdapter, whose instance is also returned as the cell's Sheet.
 */
namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{
	using System.Diagnostics;
	using Sollavo.Core.Metadata;
	using Sollavo.Core.UniformId;
	using Sollavo.Runtime.Calculation.Values;
	using Parser = Sollavo.Runtime.Parser.Parser;
	using Sollavo.Runtime.Structure.Forms.Active;
	using Sollavo.Core.Matrix;


	[DebuggerDisplay("Formula: {Formula}; Value: {Value}", Name = "{Pos}")]
	public class CellAdapter
		: RuntimeElementAdapter, ICell, INavigableByUniformId, Sollavo.Core.IHasInner<IActiveMatrixCell>
	{
		#region Constructors
		public CellAdapter(SheetAdapter sheet, IActiveMatrixCell cell) : base(cell)
		{
			this._sheet = sheet;
			this._inner = cell;
		}

		#endregion

		#region Structure

		public IActiveMatrixCell ActiveCell
		{
			get { return this._inner; }
		}

		#region ICell implementation

		public int Row
		{
			get { return this._inner.Position.Row; }
		}

		public int Col
		{
			get { return this._inner.Position.Column; }
		}

		public MatrixPos Pos
		{
			get { return this._inner.Position; }
		}

		public string Formula
		{
			get
			{
				// A cell with no formula in its slot reads as an empty string, so UnparseFormula
				// is only called when a formula exists.
				if (this._inner.FormulaSlot.Formula == null)
				{
					return string.Empty;
				}

				return this._inner.UnparseFormula();
			}
			set
			{
				// Blank, whitespace-only, null or a lone "=" all count as clearing: the formula is
				// deleted and ClearCalculatedValue is called.
				if (string.IsNullOrWhiteSpace(value) || value == "=")
				{
					this._inner.FormulaSlot.DeleteFormula();
					this.ClearCalculatedValue();
				}
				else
				{
					// Any other text goes to Parser.Parse with the formset's parsing host, this
					// cell and a new formula created on the slot.
					Parser.Parse(this._inner.Formset.ParsingHost, this._inner, this._inner.FormulaSlot.CreateFormula(), value);
				}
			}
		}

		#endregion

		#region ISheetData implementation

		public ISheet Sheet
		{
			get { return this._sheet; }
		}

		#endregion

		#region INavigableByUniformId implementation

		public IUniformId UniformId
		{
			get
			{
				return this._inner.UniformId;
			}
		}

		public INavigableByUniformId ParentNavigator
		{
			get { return this._sheet; }
		}

		public IHasUniformId GetChild(IUniformIdSegment segment)
		{
			throw new System.NotImplementedException();
		}
		#endregion
		#endregion

		#region IHasInnerImplementation

		IActiveMatrixCell Sollavo.Core.IHasInner<IActiveMatrixCell>.Inner
		{
			get { return this._inner; }
		}

		#endregion

		#region Fields
		private readonly SheetAdapter _sheet;
		private readonly IActiveMatrixCell _inner;

		#endregion
	}
}
