/*
 * Cell delta for a grid cell, adding the cell's position and optional column, row and merged-range
 * changes to the base cell members.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class MatrixCellPresentationDelta : CellPresentationDelta
	{
		public MatrixCellPresentationDelta()
		{
			Empty();
		}

		/// <summary>
		/// Not Optional: Empty sets MatrixPos.InvalidCell as the marker for a position not yet
		/// given.
		/// </summary>
		[DataMember(Order = 1)]
		public MatrixPos CellPosition { get; set; }

		[DataMember(Order = 2)]
		public Optional<ColFormatDelta> ColFormat { get; set; }

		[DataMember(Order = 3)]
		public Optional<RowFormatDelta> RowFormat { get; set; }

		[DataMember(Order = 4)]
		public Optional<MatrixRange> MergedRange { get; set; }

		/// <summary>
		/// Hides rather than overrides the base Empty, so calling Empty through a
		/// CellPresentationDelta reference resets only the base members.
		/// </summary>
		public new MatrixCellPresentationDelta Empty()
		{
			base.Empty();
			CellPosition = MatrixPos.InvalidCell;
			ColFormat = Optional<ColFormatDelta>.Empty;
			RowFormat = Optional<RowFormatDelta>.Empty;
			MergedRange = Optional<MatrixRange>.Empty;
			return this;
		}
	}
}
