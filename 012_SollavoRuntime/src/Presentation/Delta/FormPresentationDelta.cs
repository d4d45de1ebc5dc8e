/*
 * Serializable form-level change record pairing optional form defaults with an optional array of
 * per-sheet deltas. Every member starts empty in the constructor, so an untouched delta changes
 * nothing, and each default is itself a partial delta rather than a complete format.
 */
using System.Runtime.Serialization;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class FormPresentationDelta
	{
		public FormPresentationDelta()
		{
			// Name starts as an empty Optional, like the other fields.
			Name = Optional.CreateEmpty<string>();
			DefaultCellFormat = Optional.CreateEmpty<CellFormatDelta>();
			DefaultValueFormat = Optional.CreateEmpty<ValueFormatDelta>();
			DefaultTextFormat = Optional.CreateEmpty<TextFormatDelta>();
			DefaultColFormat = Optional.CreateEmpty<ColFormatDelta>();
			DefaultRowFormat = Optional.CreateEmpty<RowFormatDelta>();
			// The Optional wraps the whole array, so leaving it empty leaves out sheet changes
			// entirely, without needing an array at all.
			Sheets = Optional.CreateEmpty<SheetPresentationDelta[]>();
		}

		[DataMember(Order = 1)]
		public Optional<string> Name { get; set; }

		[DataMember(Order = 2)]
		public Optional<CellFormatDelta> DefaultCellFormat { get; set; }

		[DataMember(Order = 3)]
		public Optional<ValueFormatDelta> DefaultValueFormat { get; set; }

		[DataMember(Order = 4)]
		public Optional<TextFormatDelta> DefaultTextFormat { get; set; }

		[DataMember(Order = 5)]
		public Optional<ColFormatDelta> DefaultColFormat { get; set; }

		[DataMember(Order = 6)]
		public Optional<RowFormatDelta> DefaultRowFormat { get; set; }

		[DataMember(Order = 7)]
		public Optional<SheetPresentationDelta[]> Sheets { get; set; }
	}
}
