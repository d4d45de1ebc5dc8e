/*
 * A cell of a static calculation sheet at a MatrixPos. It holds metadata, an optional data-binding
 * id, a primary formula slot named Default and a lazily made set of extra named slots. The cell
 * implements the slot collection itself and forwards to an inner dictionary that exists only after
 * the first GetOrCreateItem; until then, reads report empty. Setting DataBindingName calls the
 * owning form's NotifyModelUpdated, which feeds its ModelUpdated stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
	public class StaticCalcCell : NavigableChildBase<IStaticCalcSheet, string, MatrixPos>, IStaticCalcCell, ISupportsKeyChange<MatrixPos>, IItemProvider<string, IStaticFormulaSlot>
	{
		private readonly IItemProvider<MetadataKey, IMetadataValue> _metadata = new LazyItemProvider<MetadataKey, IMetadataValue, MetadataItemProviderTraits>();
		/// <summary>
		/// Kept apart from _formulaSlots, so it never shows up in FormulaSlots or its Count.
		/// </summary>
		private readonly IStaticFormulaSlot _primaryFormula;
		/// <summary>
		/// Null until the first GetOrCreateItem; every explicit member below checks for null before
		/// using it.
		/// </summary>
		private IItemProvider<string, IStaticFormulaSlot> _formulaSlots;
		private IUniformId _dataBindingName;

		/// <summary>
		/// The parent must be a StaticCalcSheet, because DataBindingName casts Parent back to that
		/// type to reach the form.
		/// </summary>
		public StaticCalcCell(StaticCalcSheet parent, MatrixPos pos)
			: base(parent)
		{
			Position = pos;
			_primaryFormula = new StaticFormulaSlot("Default");
		}

		public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
		{
			get { return _metadata; }
		}

		public MatrixPos Position { get; private set; }

		public IUniformId DataBindingName
		{
			get { return _dataBindingName; }
			// Stores the value first, then notifies with the cell's UniformId, so observers read
			// the new value. A notice goes out even if the value is unchanged.
			set
			{
				_dataBindingName = value;
				((StaticCalcSheet) Parent).CalcForm.NotifyModelUpdated(UniformId);
			}
		}

		public IStaticFormulaSlot PrimaryFormula
		{
			get { return _primaryFormula; }
		}

		#region Implementation of FormulaSlots...
		/// <summary>
		/// Returns the cell itself, so callers reach the explicit IItemProvider members below.
		/// </summary>
		public IItemProvider<string, IStaticFormulaSlot> FormulaSlots
		{
			get { return this; }
		}
		#endregion

		/// <summary>
		/// Id returns Position, so this also changes the cell's Id.
		/// </summary>
		public void ChangeKey(MatrixPos newKey)
		{
			Position = newKey;
		}

		public override IHasUniformId GetChild(IUniformIdSegment segment)
		{
			throw new NotImplementedException();
		}

		public override MatrixPos Id
		{
			get { return Position; }
		}

		protected override UniformIdAxis GetUniformIdAxis()
		{
			return FormsetUniformIdAxis.MatrixCell;
		}

		#region Implementation of IItemProvider...
		int IItemProvider<string, IStaticFormulaSlot>.Count
		{
			// Counts only the extra slots: 0 before any slot is created, and the primary formula
			// is never included.
			get { return _formulaSlots == null ? 0 : _formulaSlots.Count; }
		}

		/// <summary>
		/// Shared empty sequence returned by Items and SortedItems while no slots exist.
		/// </summary>
		static readonly IEnumerable<IStaticFormulaSlot> EmptyFormulaSlotList = Enumerable.Empty<IStaticFormulaSlot>();
		IEnumerable<IStaticFormulaSlot> IItemProvider<string, IStaticFormulaSlot>.Items
		{
			get { return _formulaSlots == null ? EmptyFormulaSlotList : _formulaSlots.Items; }
		}

		IEnumerable<IStaticFormulaSlot> IItemProvider<string, IStaticFormulaSlot>.SortedItems
		{
			get { return _formulaSlots == null ? EmptyFormulaSlotList : _formulaSlots.SortedItems; }
		}

		IEnumerable<KeyValuePair<string, IStaticFormulaSlot>> IItemProvider<string, IStaticFormulaSlot>.SortedItemsWithKey
		{
			get { return _formulaSlots == null ? Enumerable.Empty<KeyValuePair<string, IStaticFormulaSlot>>() : _formulaSlots.SortedItemsWithKey; }
		}

		void IItemProvider<string, IStaticFormulaSlot>.Clear()
		{
			_formulaSlots?.Clear();
		}

		/// <summary>
		/// Returns null rather than creating the dictionary when no slots exist yet.
		/// </summary>
		IStaticFormulaSlot IItemProvider<string, IStaticFormulaSlot>.GetItem(string key)
		{
			return _formulaSlots == null ? null : _formulaSlots.GetItem(key);
		}

		/// <summary>
		/// The only member that creates the inner dictionary. New slots come from
		/// CreateFormulaSlot, named by the requested key, and created is passed through from the
		/// inner provider.
		/// </summary>
		IStaticFormulaSlot IItemProvider<string, IStaticFormulaSlot>.GetOrCreateItem(string key, out bool created)
		{
			if (_formulaSlots == null)
			{
				_formulaSlots = new DictionaryItemProvider<string, IStaticFormulaSlot>(CreateFormulaSlot, ChangeFormulaSlotKey, OnDeleteFormulaSlot);
			}
			return _formulaSlots.GetOrCreateItem(key, out created);
		}

		bool IItemProvider<string, IStaticFormulaSlot>.ChangeKey(string oldKey, string newKey)
		{
			// Returns false without creating the dictionary when no slots exist; Delete below does
			// the same.
			return _formulaSlots != null && _formulaSlots.ChangeKey(oldKey, newKey);
		}

		bool IItemProvider<string, IStaticFormulaSlot>.Delete(string key)
		{
			return _formulaSlots != null && _formulaSlots.Delete(key);
		}
		private static void OnDeleteFormulaSlot(IStaticFormulaSlot obj)
		{
			throw new NotImplementedException();
		}

		private static void ChangeFormulaSlotKey(IStaticFormulaSlot slot, string newKey)
		{
			throw new NotImplementedException();
		}

		private static IStaticFormulaSlot CreateFormulaSlot(string name)
		{
			return new StaticFormulaSlot(name);
		}
		#endregion

	}
}
