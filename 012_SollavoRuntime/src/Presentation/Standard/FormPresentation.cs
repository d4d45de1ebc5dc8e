/*
 * Holds a form's presentation state: its sheets, default formats, a cell-format cache, watermarks
 * and drop tables. Sheets come from an item provider that is given CreateSheet and RenameSheet as
 * callbacks, and each new sheet gets a back reference to this form plus a number. Cell formats are
 * resolved through CellFormatCache, which also serves them by index, and applied cell formats are
 * merged in a single reused helper before being looked up. Text, value, row and column formats are
 * copied by a round trip through their deltas, so stored defaults are separate instances from what
 * callers pass in.
 */
extern alias Interactive;
using System.Collections.Generic;
using System.Linq;
using EnumerableEx = Interactive::System.Linq.EnumerableEx;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation.Standard
{
	internal class FormPresentation : NavigableBase<string>, IFormPresentation
	{
		readonly IItemProvider<string, ISheetPresentation> _sheets;

		ColFormat _defaultColFormat;
		RowFormat _defaultRowFormat;
		TextFormat _defaultTextFormat;
		ValueFormat _defaultValueFormat;
		/// <summary>
		/// Keyed by each watermark's BoundItem using UniformIdEqualityComparer, so adding a
		/// watermark for an item that already has one replaces it.
		/// </summary>
		readonly Dictionary<IUniformId, WatermarkPresentation> _watermarks = new Dictionary<IUniformId, WatermarkPresentation>(UniformIdEqualityComparer.Default);
		/// <summary>
		/// Same keying as the watermarks: one drop table per bound item, the latest one added
		/// winning.
		/// </summary>
		readonly Dictionary<IUniformId, DropTable> _dropTables = new Dictionary<IUniformId, DropTable>(UniformIdEqualityComparer.Default);

		/// <summary>
		/// A single helper shared by every CreateAppliedCellFormat call; Set overwrites its
		/// contents each time, so its state only means something between that Set and the
		/// FindOrCreate after it.
		/// </summary>
		readonly MergedCellFormat _mergedFormatHelper = new MergedCellFormat(null, null);
		readonly CellFormatCache _cellFormatCache = new CellFormatCache();

		// Used to create the form presentation from a factory
		internal FormPresentation(string name)
		{
			Name = name;
			_sheets = new DictionaryItemProvider<string, ISheetPresentation>(CreateSheet, RenameSheet);
			// All four defaults start as the library-wide defaults.
			_defaultTextFormat = TextFormat.DefaultFormat;
			_defaultValueFormat = ValueFormat.Default;
			_defaultRowFormat = RowFormat.Default;
			_defaultColFormat = ColFormat.Default;
		}

		#region IIdentifiable<string> Members

		/// <summary>
		/// Id is the current Name, so renaming the form changes its Id.
		/// </summary>
		public override string Id
		{
			#region OverridesForId
			[System.Diagnostics.DebuggerStepThrough]
			get { return Name; }
			#endregion
		}

		#endregion

		#region IEquatable<IFormPresentation> Members

		public bool Equals(IFormPresentation other)
		{
			return FormPresentationEqualityComparer.Default.Equals(this, other);
		}

		#endregion

		ISheetPresentation CreateSheet(string name)
		{
			// Number is the sheet count plus one at the moment the provider calls this; with two
			// sheets present the new one gets 3.
			return new SheetPresentation(this, _sheets.Count+1) { Name = name };
		}

		static void RenameSheet(ISheetPresentation sheet, string newName)
		{
			sheet.Name = newName;
		}

		public ICellFormat GetCellFormatByIndex(int formatIndex)
		{
			return _cellFormatCache.GetFormatByIndex(formatIndex);
		}

		public ICellFormat CreateLocalCellFormat(ICellFormat format)
		{
			return _cellFormatCache.FindOrCreate(format);
		}

		public ICellFormat AddUniqueCellFormat(ICellFormat format)
		{
			return _cellFormatCache.AddUniqueFormat(format);
		}

		public ICellFormat CreateAppliedCellFormat(ICellFormat existing, ICellFormatDelta toApply)
		{
			// Merges toApply over existing in the shared helper, then asks the cache to find or
			// create a format for the merged result.
			_mergedFormatHelper.Set(existing, toApply);
			return _cellFormatCache.FindOrCreate(_mergedFormatHelper);
		}

		public TextFormat CreateAppliedTextFormat(TextFormat existing, TextFormatDelta toApply)
		{
			// Apply runs on a copy, so whether or not Apply alters its receiver, existing is left
			// as it was.
			var format = DuplicateTextFormat(existing);
			return format.Apply(toApply);
		}

		public ValueFormat CreateAppliedValueFormat(ValueFormatDelta other)
		{
			// Ignores this form's current default value format and applies the delta to
			// ValueFormat.Default.
			return ValueFormat.Default.Apply(other);
		}

		public IEnumerable<WatermarkPresentation> Watermarks
		{
			get { return _watermarks.Values; }
		}

		public void AddWatermarks(IEnumerable<WatermarkPresentation> watermarks)
		{
			// Entries sharing a BoundItem overwrite one another, both within the batch and against
			// what is already stored.
			watermarks.ForEach(wm => _watermarks[wm.BoundItem] = wm);
		}

		public IEnumerable<DropTable> DropTables
		{
			get { return _dropTables.Values; }
		}

		public void AddDropTables(IEnumerable<DropTable> dropTables)
		{
			dropTables.ForEach(dt => _dropTables[dt.BoundItem] = dt);
		}

		public TextFormat DuplicateTextFormat(TextFormat format)
		{
			// Copies through ToDelta and back, so the copy holds exactly the fields ToDelta
			// writes; for ColFormat that is width and hidden, giving an equal but separate
			// instance.
			return format.ToDelta().ToTextFormat();
		}

		public ValueFormat DuplicateValueFormat(ValueFormat format)
		{
			return format.ToDelta().ToValueFormat();
		}

		public RowFormat DuplicateRowFormat(RowFormat format)
		{
			return format.ToDelta().ToRowFormat();
		}

		public ColFormat DuplicateColFormat(ColFormat format)
		{
			return format.ToDelta().ToColFormat();
		}

		public string Name { get; set; }

		public ICellFormat DefaultCellFormat
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return CellFormat.DefaultCellFormat; }
		}

		public ValueFormat DefaultValueFormat
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _defaultValueFormat ?? ValueFormat.Default; }
		}

		public TextFormat DefaultTextFormat
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _defaultTextFormat ?? TextFormat.DefaultFormat; }
		}

		public RowFormat DefaultRowFormat
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _defaultRowFormat ?? RowFormat.Default; }
		}

		public ColFormat DefaultColFormat
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _defaultColFormat ?? ColFormat.Default; }
		}

		public void SetDefaultTextFormat(TextFormat format)
		{
			// Stores a copy, so later changes to the caller's object, if its type allows any, do
			// not reach the form default.
			_defaultTextFormat = DuplicateTextFormat(format);
		}

		public void SetDefaultValueFormat(ValueFormat format)
		{
			_defaultValueFormat = DuplicateValueFormat(format);
		}

		public void SetDefaultRowFormat(RowFormat format)
		{
			_defaultRowFormat = DuplicateRowFormat(format);
		}

		public void SetDefaultColFormat(ColFormat format)
		{
			_defaultColFormat = DuplicateColFormat(format);
		}

		public void MoveSheet(string name, int newPosition)
		{
			throw new System.NotSupportedException();
		}

		public int CellFormatCount
		{
			get { return _cellFormatCache.Count; }
		}

		public IItemProvider<string, ISheetPresentation> Sheets
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _sheets; }
		}

		#region IHasUniformId Members

		protected override UniformIdAxis GetUniformIdAxis()
		{
			return FormsetUniformIdAxis.FormPresentation;
		}

		#endregion

		#region INavigableByUniformId Members

		public override INavigableByUniformId ParentNavigator
		{
			// A form presentation is the top of the navigation tree, so it has no parent.
			get { return null; }
		}

		public override IHasUniformId GetChild(IUniformIdSegment segment)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}
}
