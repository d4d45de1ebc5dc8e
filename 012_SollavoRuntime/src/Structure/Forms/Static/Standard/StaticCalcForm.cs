/*
 * The root of a static calculation form model, keyed by a FormMasterId. It owns sheets and named
 * references in case-insensitive dictionaries and resolves uniform id segments to them. Children
 * receive the form as their parent. Cells report changes through NotifyModelUpdated, which pushes
 * the changed element's id to subscribers of ModelUpdated.
 */
using System;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
	public class StaticCalcForm : NavigableBase<FormMasterId>, IStaticCalcForm, IHasStaticCalcForm
	{
		/// <summary>
		/// A null parent marks the form as the top of uniform id navigation.
		/// </summary>
		public override INavigableByUniformId ParentNavigator
		{
			get
			{
				return null;
			}
		}

		public override IHasUniformId GetChild(IUniformIdSegment segment)
		{
			// Dispatches on the segment's axis: sheet segments go to Sheets and global names to
			// NamedReferences. Axes outside the switch end in ArgumentOutOfRangeException.
			switch ((FormsetDomainAxes) segment.Axis.AxisId)
			{
				case FormsetDomainAxes.Sheet:
					return Sheets.GetChild(segment);
				case FormsetDomainAxes.GlobalName:
					return NamedReferences.GetChild(segment);
				case FormsetDomainAxes.Metadata:
					throw new NotImplementedException("Metadata Axis not implemented on Form");
			}
			throw new ArgumentOutOfRangeException("segment", "Invalid segment axis");
		}

		private readonly IItemProvider<MetadataKey, IMetadataValue> _metadata = new LazyItemProvider<MetadataKey, IMetadataValue, MetadataItemProviderTraits>();

		private readonly IItemProvider<string, IStaticCalcNamedReference> _namedReferences;
		private readonly IItemProvider<string, IStaticCalcSheet> _sheets;
		private readonly BasicRefCountedWatcher<IUniformId, UnusedType> _watcher;

		private FormMasterId _id;
		private readonly IStaticCalcSheetPresentationNames _names = new StaticCalcSheetPresentationNames();
		private string _formKeyName;

		public StaticCalcForm(FormMasterId id)
		{
			_id = id;

			// OrdinalIgnoreCase keys mean "Sheet1" and "SHEET1" name the same sheet. Renames call
			// ChangeKey on the item, so its own key matches the dictionary.
			_sheets =
				new DictionaryItemProvider<string, IStaticCalcSheet>(StringComparer.OrdinalIgnoreCase,
				                                                     name => new StaticCalcSheet(this, name),
				                                                     (sheet, name) => sheet.ChangeKey(name));

			// Named references use the same case-insensitive keying, with the form as their owner.
			_namedReferences =
				new DictionaryItemProvider<string, IStaticCalcNamedReference>(StringComparer.OrdinalIgnoreCase, sname => new StaticCalcNamedReference<StaticCalcForm, FormMasterId>(this, sname), (nref, sname) => nref.ChangeKey(sname));

			// One watcher serves both ModelUpdated, which subscribes through it, and
			// NotifyModelUpdated, which publishes through it.
			_watcher = new BasicRefCountedWatcher<IUniformId, UnusedType>();
		}

		public override FormMasterId Id
		{
			get { return _id; }
		}

		protected override UniformIdAxis GetUniformIdAxis()
		{
			return FormsetUniformIdAxis.FormMaster;
		}

		/// <summary>
		/// Replaces the id in place; while FormKeyName has not been set, it follows the new id's
		/// Name.
		/// </summary>
		public void SetFormMasterId(FormMasterId id)
		{
			_id = id;
		}

		public string FormKeyName
		{
			// Falls back to the master id's Name while unset; assigning null restores that
			// fallback.
			get { return _formKeyName ?? _id.Name; }
			set { _formKeyName = value; }
		}

		public IItemProvider<string, IStaticCalcSheet> Sheets
		{
			get { return _sheets; }
		}

		public IItemProvider<string, IStaticCalcNamedReference> NamedReferences
		{
			get { return _namedReferences; }
		}

		public IObservable<IUniformId> ModelUpdated
		{
			get { return _watcher.GetObservable(UnusedType.Instance); }
		}

		public IStaticCalcSheetPresentationNames PresentationNames
		{
			get { return _names; }
		}

		public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
		{
			get { return _metadata; }
		}

		/// <summary>
		/// Returns itself, which satisfies IHasStaticCalcForm and is how cells reach
		/// NotifyModelUpdated.
		/// </summary>
		public StaticCalcForm CalcForm
		{
			get { return this; }
		}

		public void NotifyModelUpdated(IUniformId elementUpdated)
		{
			_watcher.OnNext(elementUpdated);
		}
	}
}
