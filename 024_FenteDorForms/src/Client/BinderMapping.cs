/*
 * Reads and writes binder entries by their configured known names, using the MappingGroup found
 * for the binder's package name. GetKnownEntries and SetKnownEntries work with EntryValue objects,
 * and the write path loads any missing module or form first. The obsolete classic methods work
 * with plain strings through GetValue and SetValue. GetEntryValue and SetValue both treat a form
 * or entry copy of 0 as copy 1. Failures while reading or writing an entry are rethrown as
 * EngineException carrying the mapping's known name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using FenteDor.Forms.Properties;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Views;

namespace FenteDor.Forms.Client
{
	public sealed class BinderMapping
	{
		#region Constructors

		public BinderMapping()
		{

		}

		#endregion Constructors

		#region GetValue(...)

		/// <summary>
		/// Classic read. When the mapping's module, or copy 1 of its form, is not loaded, it
		/// returns an empty value with the third MappingValue argument set to true and loads
		/// nothing. Otherwise it reads the entry from form copy 1, whatever copies the mapping
		/// reference holds.
		/// </summary>
		private static MappingValue GetValue(Binder binder, Mapping mapping)
		{
			if (!binder.IsModuleLoaded(mapping.Reference.ModuleId))
			{
				return new MappingValue(mapping.KnownName, string.Empty, true);
			}

			if (!binder.IsFormLoaded(mapping.Reference.ModuleId, mapping.Reference.FormId, 1))
			{
				return new MappingValue(mapping.KnownName, string.Empty, true);
			}

			try
			{
				object value = binder.GetEntryValue(mapping.Reference.ModuleId, mapping.Reference.FormId, 1, mapping.Reference.EntryId);
				// A null entry value is reported as an empty string.
				return new MappingValue(mapping.KnownName, value == null ? string.Empty : value.ToString(), false);
			}
			catch (Exception ex)
			{
				// The known name goes into the message so the caller can tell which mapping
				// failed.
				throw new EngineException(Resources.BinderMappingGetValueError, ex, mapping.KnownName);
			}
		}

		#endregion GetValue(...)

		#region SetValue(...)

		/// <summary>
		/// Classic write. It returns false with the validation result when the value is rejected,
		/// and the entry keeps its old value. It returns true after storing the value. A missing
		/// module or form is loaded first, so a write can add structure to the binder.
		/// </summary>
		private static bool SetValue(Binder binder, Mapping mapping, string newValue, out EntryValidationResult validationResult)
		{
			try
			{
				ElementReference instanceReference = mapping.Reference;
				// A copy of 0 in the mapping reference means the first copy. For example, form
				// copy 0 with entry copy 2 resolves to form copy 1, entry copy 2.
				instanceReference = instanceReference.ToInstanceReference(
					instanceReference.FormCopy == 0 ? 1 : instanceReference.FormCopy,
					instanceReference.EntryCopy == 0 ? 1 : instanceReference.EntryCopy);
				if (!binder.IsModuleLoaded(instanceReference.ModuleId))
				{
					binder.AddModule(instanceReference.ModuleId);
				}

				if (!binder.IsFormLoaded(instanceReference.ModuleId, instanceReference.FormId, instanceReference.FormCopy))
				{
					// The form is added with no parent.
					binder.AddForm(instanceReference.ModuleId, instanceReference.FormId, null);
				}

				Entry entry = binder.GetEntry(instanceReference.ModuleId, instanceReference.FormId, instanceReference.FormCopy, instanceReference.EntryId, instanceReference.EntryCopy);
				
				if (!entry.IsValueValidForEntry(newValue, out validationResult))
				{
					return false;
				}

				// The previous value is kept so the AfterUpdate triggers receive both the old and
				// the new value.
				object oldValue = entry.Value;
				entry.Value = newValue;

				if (entry.HasTriggers)
				{
					// Triggers get a fresh BinderUpdateResults that is dropped afterwards, so
					// whatever they record does not reach the caller of SetValue.
					entry.CallTriggers(EntryTriggerClassification.AfterUpdate, new BinderUpdateResults(), oldValue);
				}
				return true;
			}
			catch (Exception ex)
			{
				throw new EngineException(Resources.BinderMappingSetValueError, ex, mapping.KnownName, newValue);
			}
		}

		#endregion SetValue(...)

		#region Public Methods

		#region GetKnownEntries

		/// <summary>
		/// Returns one EntryValue per mapping in the package's group, keyed by known name without
		/// regard to case. Dictionary.Add throws ArgumentException if two known names differ only
		/// in case. A value is null when neither the entry nor its static data exists.
		/// </summary>
		public static IDictionary<string, EntryValue> GetKnownEntries(Binder binder)
		{
			Dictionary<string, EntryValue> results = new Dictionary<string, EntryValue>(StringComparer.OrdinalIgnoreCase);
			MappingGroup group = MappingGroup.GetGroup(binder.PackageName);
			foreach (Mapping mapping in group.Mappings)
			{
				results.Add(mapping.KnownName, GetEntryValue(binder, mapping));
			}
			return results;
		}

		#endregion GetKnownEntries

		#region SetKnownEntry(...)

		/// <returns>Index, field, messages, and resolutions for fields that fail validation. Empty list if all fields pass.</returns>
		public BinderUpdateResults SetKnownEntry(Binder binder, EntryValue value)
		{
			// The single value goes through the batch path, so it gets the same loading and
			// deferred-trigger handling.
			List<EntryValue> valueList = new List<EntryValue>();
			valueList.Add(value);
			return SetKnownEntries(binder, valueList);
		}

		#endregion SetKnownEntry(...)

		#region SetKnownEntries(...)

		/// <returns>Index, field, messages, and resolutions for fields that fail validation. Empty list if all fields pass.</returns>
		public static BinderUpdateResults SetKnownEntries(Binder binder, IEnumerable<EntryValue> values)
		{
			// Works in two passes. The first pass loads any missing module or form and lets each
			// value update the binder with the shared results. The second pass runs the
			// AfterUpdateDeferred triggers only after every value is written, so each trigger sees
			// the whole batch. Because values is enumerated twice, it must yield the same items
			// both times. An empty sequence gives empty results.
			BinderUpdateResults updateResults = new BinderUpdateResults();
			foreach (EntryValue value in values)
			{
				if (!binder.IsModuleLoaded(value.Reference.ModuleId))
				{
					binder.AddModule(value.Reference.ModuleId);
				}

				if (!binder.IsFormLoaded(value.Reference.ModuleId, value.Reference.FormId, value.Reference.FormCopy))
				{
					binder.AddForm(value.Reference.ModuleId, value.Reference.FormId, null);
				}

				value.UpdateBinder(binder, updateResults);
			}

			foreach (EntryValue value in values)
			{
				value.CallTriggers(binder, EntryTriggerClassification.AfterUpdateDeferred, updateResults);
			}
			return updateResults;
		}

		#endregion SetKnownEntries(...)

		#endregion Public Methods

		/// <summary>
		/// Builds the EntryValue for one mapping. It uses the live entry when the binder has one.
		/// Otherwise it creates the value from the entry's static data for the resolved instance
		/// reference, or returns null when there is no static data either. It never calls AddModule
		/// or AddForm.
		/// </summary>
		private static EntryValue GetEntryValue(Binder binder, Mapping mapping)
		{
			try
			{
				ElementReference instanceReference = mapping.Reference;
				instanceReference = instanceReference.ToInstanceReference(
					instanceReference.FormCopy == 0 ? 1 : instanceReference.FormCopy,
					instanceReference.EntryCopy == 0 ? 1 : instanceReference.EntryCopy);
				Entry entry = binder.GetEntry(instanceReference.ModuleId, instanceReference.FormId, instanceReference.FormCopy, instanceReference.EntryId, instanceReference.EntryCopy);

				if (entry == null)
				{
					// Static data is looked up by the reference's package, module, form and entry
					// ids only; copy numbers play no part.
					EntryStaticData staticData = StaticDataManager.GetEntryStaticData(mapping.Reference.PackageId, mapping.Reference.ModuleId, mapping.Reference.FormId, mapping.Reference.EntryId);
					if (staticData == null)
					{
						return null;
					}

					return EntryValue.CreateFromEntryStaticData(staticData, instanceReference);
				}
				return EntryValue.CreateFromEntry(binder, entry);
			}
			catch (Exception ex)
			{
				throw new EngineException(Resources.BinderMappingGetValueError, ex, mapping.KnownName);
			}
		}

	#region Classic API

	/// <summary>
	/// Obsolete classic read that returns plain string values from GetValue, keyed by known name
	/// without regard to case.
	/// </summary>
	[Obsolete("BinderMapping.GetMappingValues() is obsolete use BinderMapping.GetKnownEntries().")]
		public static IDictionary<string, MappingValue> GetMappingValues(Binder binder)
		{
			Dictionary<string, MappingValue> results = new Dictionary<string, MappingValue>(StringComparer.OrdinalIgnoreCase);
			MappingGroup group = MappingGroup.GetGroup(binder.PackageName);
			foreach (Mapping mapping in group.Mappings)
			{
				results.Add(mapping.KnownName, GetValue(binder, mapping));
			}
			return results;
		}

		/// <returns>Index, field, messages, and resolutions for fields that fail validation. Empty list if all fields pass.</returns>
		[Obsolete("BinderMapping.SetMappingValues is obsolete with no replacement.")]
		public static List<EntryValidationResult> SetMappingValues(Binder binder, Dictionary<string, string> values)
		{
			// Collects only the validations that failed; an empty list means every value was
			// stored.
			List<EntryValidationResult> results = new List<EntryValidationResult>();
			Dictionary<string, string> updatedValues = new Dictionary<string, string>();

			foreach (KeyValuePair<string, string> pair in values)
			{
				updatedValues.Add(pair.Key, pair.Value);
			}

			MappingGroup group = MappingGroup.GetGroup(binder.PackageName);
			// Every name is checked for read-only before anything is written, so a batch that
			// contains a read-only mapping throws with the binder unchanged.
			foreach (string knownName in updatedValues.Keys)
			{
				if (group[knownName].ReadOnly)
				{
					throw new EngineException(Resources.BinderMappingSetReadOnlyMapping, binder.PackageName, knownName);
				}
			}

			EntryValidationResult validationResult;
			foreach (string knownName in updatedValues.Keys)
			{
				Mapping mapping = group[knownName];
				// Values are written one at a time. A validation failure is recorded and the loop
				// goes on, so values already written stay in place.
				if (!SetValue(binder, mapping, values[knownName], out validationResult))
				{
					results.Add(validationResult);
				}
			}
			return results;
		}

		/// <returns>Index, field, messages, and resolutions for fields that fail validation. Empty list if all fields pass.</returns>
		[Obsolete("BinderMapping.SetMappingValue is obsolete use SetKnownEntry(..) instead.")]
		public static List<EntryValidationResult> SetMappingValue(Binder binder, string knownName, string newValue)
		{
			// Puts the single name and value into a dictionary so they pass through the batch
			// path, including its read-only check.
			Dictionary<string, string> values = new Dictionary<string, string>();
			values[knownName] = newValue;
			return SetMappingValues(binder, values);
		}

		#endregion Classic API
	}
}
