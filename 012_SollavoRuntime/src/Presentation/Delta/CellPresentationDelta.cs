/*
 * Serializable set of optional cell presentation changes, where each Optional member says whether
 * the delta touches that part. The constructor empties everything, so a new delta changes nothing
 * until members are assigned, and the DataMember orders fix the serialized sequence.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class CellPresentationDelta
	{
		public CellPresentationDelta()
		{
			// Empty is not virtual, so this runs the base version even for subclasses, whose
			// constructors then call their own Empty to clear their added members.
			Empty();
		}

		[DataMember(Order = 1)]
		public Optional<CellFormatDelta> CellFormat { get; set; }

		[DataMember(Order = 2)]
		public Optional<TextFormatDelta> TextFormat { get; set; }

		[DataMember(Order = 3)]
		public Optional<ValueFormatDelta> ValueFormat { get; set; }

		[DataMember(Order = 4)]
		public Optional<int> TabOrder { get; set; }

		[DataMember(Order = 5)]
		public Optional<CellPresentationLockState> LockState { get; set; }

		[DataMember(Order = 6)]
		public Optional<FormattedTextDelta> FormattedText { get; set; }

		[DataMember(Order = 7)]
		public Optional<MatrixPos> BoundCell { get; set; }

		[DataMember(Order = 8)]
		public Optional<int> PresentationGroupId { get; set; }

		/// <summary>
		/// Every field, PresentationGroupId included, is reset here, and subclasses hide this
		/// method with their own Empty.
		/// </summary>
		public CellPresentationDelta Empty()
		{
			CellFormat = Optional<CellFormatDelta>.Empty;
			TextFormat = Optional<TextFormatDelta>.Empty;
			ValueFormat = Optional<ValueFormatDelta>.Empty;
			TabOrder = Optional<int>.Empty;
			LockState = Optional<CellPresentationLockState>.Empty;
			FormattedText = Optional<FormattedTextDelta>.Empty;
			BoundCell = Optional<MatrixPos>.Empty;
			PresentationGroupId = Optional<int>.Empty;
			// Returning this lets a reset be chained into further assignments.
			return this;
		}
	}
}
