/*
 * Orders a binder's forms for loading and renumbers their copies. DoSort keys forms by name and
 * copy, assigns sequential LoadIds, and points entries and overrides at those LoadIds. It then
 * links children to parents, flattens the tree parent-first and applies the "0WSTD" placement
 * rule. Copies are renumbered by position in the final order, and the new numbers flow back to
 * children, entries and overrides. The lookups fill up in a single pass, so Sort creates a fresh
 * sorter for every call.
 */
namespace FenteDor.Forms.Serialization {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using FenteDor.Core;
	using FenteDor.Forms.Core;
	using FenteDor.Forms.Engine;
	using FenteDor.Forms.Properties;

	internal class FormSerializationSorter {
		/// <summary>
		/// Counts, per form name, how many copy numbers have been handed out so far.
		/// </summary>
		private Dictionary<string, int> _copyCounter = new Dictionary<string, int>();
		private Dictionary<string, FormSerializationData> _lookupByNameCopy = new Dictionary<string, FormSerializationData> (StringComparer.OrdinalIgnoreCase);
		private Dictionary<int, FormSerializationData> _lookupByLoadId = new Dictionary<int, FormSerializationData>();

		/// <summary>
		/// Numbers copies of the same name consecutively from 1: for the order A, B, A the results
		/// are 1, 1, 2.
		/// </summary>
		private int ResolveFormCopy(FormSerializationData item) {
			string formName = item.FormName;
			if (!_copyCounter.ContainsKey(formName))
				_copyCounter [formName] = 0;
			++_copyCounter [formName];

			return _copyCounter [formName];
		}

		/// <summary>
		/// Depth-first pre-order: each parent is placed before its children, and its children come
		/// in the order they were added.
		/// </summary>
		private static void AddToLoadList(List<FormSerializationData> list, FormSerializationData item) {
			list.Add(item);
			if (item.HasChildren) {
				foreach (FormSerializationData child in item.Children) {
					AddToLoadList(list, child);
				}
			}
		}

		/// <summary>
		/// Runs after renumbering so each child's ParentFormCopy follows its parent's new FormCopy,
		/// down the whole subtree.
		/// </summary>
		private static void AdjustParentCopy(FormSerializationData item) {
			if (item.HasChildren) {
				foreach (var child in item.Children) {
					child.ParentFormCopy = item.FormCopy;
					AdjustParentCopy (child);
				}
			}
		}

		private void AssignFormLoadIdValues(BinderSerializationData binderData, IEnumerable<FormSerializationData> data) {
			// LoadIds start at 1 in the input order and never change, so they stay valid keys
			// after copy numbers are reassigned.
			int loadId = 0;
			foreach (FormSerializationData fsd in data) {
				fsd.LoadId = ++loadId;
				_lookupByLoadId.Add (fsd.LoadId, fsd);
			}

			foreach (EntrySerializationData esd in binderData.EntryInfo) {
				// Every entry and override must name a form key present in the binder, otherwise
				// the lookup throws KeyNotFoundException.
				esd.FormLoadId = _lookupByNameCopy [esd.GetFormKey()].LoadId;
			}

			foreach (OverrideSerializationData osd in binderData.OverrideInfo) {
				osd.FormLoadId = _lookupByNameCopy [osd.GetFormKey()].LoadId;
			}
		}

		/// <summary>
		/// Removes every descendant, not just direct children; List.Remove takes the first match
		/// and ignores items that aren't present.
		/// </summary>
		private static void RemoveAllChildren(List<FormSerializationData> items, FormSerializationData fsd) {
			if (fsd.HasChildren) {
				foreach (FormSerializationData child in fsd.Children) {
					items.Remove(child);
					RemoveAllChildren(items, child);
				}
			}
		}

		/// <summary>
		/// Inserts the subtree in pre-order right after index and leaves index on the last inserted
		/// item. Example: a parent at 4 with children c1 (holding g) and c2 puts c1 at 5, g at 6
		/// and c2 at 7, leaving index at 7.
		/// </summary>
		private static void AddAllChildren(List<FormSerializationData> items, ref int index, FormSerializationData fsd) {
			if (fsd.HasChildren) {
				foreach (FormSerializationData child in fsd.Children) {
					++index;
					items.Insert(index, child);
					AddAllChildren(items, ref index, child);
				}
			}
		}

		private static List<FormSerializationData> ProcessSpecialCases(List<FormSerializationData> items) {
			// Each "0WSTD" form and its subtree are pulled out here and reinserted below.
			List<FormSerializationData> nullify = items.FindAll(fsd => fsd.FormName == "0WSTD");
			if (nullify.Count > 0) {
				foreach (FormSerializationData fsd in nullify) {
					items.Remove(fsd);
					RemoveAllChildren(items, fsd);
				}

				IEnumerable<FormSerializationData> trigger = items.Where(fsd => (fsd.FormName == "SCH-D-1" || fsd.FormName == "SCH-D-2" || fsd.FormName == "0STM-D1" || fsd.FormName == "0STM-D2"));
				if (trigger.Any()) {
					// The earliest position of any of the four listed forms; the code throws when
					// that position is 0.
					int schDIndex = trigger.Min(fsd => items.IndexOf(fsd));

					if(schDIndex <= 0) {
						throw new EngineException("Unable to find index for SCH-D-1, SCH-D-2, 0STM-D1 or 0STM-D2 during form sort for 0WSTD load order requirements.");
					}

					// Moves "SCH-D-1" to the head of the group; if it is absent, the check below
					// throws because another form sits there.
					int index = items.FindIndex(fsd => fsd.FormName == "SCH-D-1");
					if (index != -1 && index != schDIndex) {
						FormSerializationData temp = items [index];
						items.RemoveAt(index);
						items.Insert (schDIndex, temp);
					}

					if (items [schDIndex].FormName != "SCH-D-1")
						throw new EngineException ("First item in Sch D related item list is not Sch-D-1");

					// Each "0WSTD" subtree goes right after the previous one, keeping their
					// original order. Example: with "SCH-D-1" at 3 and two of them, each with one
					// child, they fill positions 4 to 7.
					foreach (FormSerializationData fsd in nullify) {
						++schDIndex;
						items.Insert (schDIndex, fsd);
						AddAllChildren(items, ref schDIndex, fsd);
					}
				} else {
					// Without any of the listed forms, each "0WSTD" subtree is appended to the end
					// instead.
					foreach (FormSerializationData fsd in nullify) {
						items.Add (fsd);
						int index = items.IndexOf(fsd);
						AddAllChildren(items, ref index, fsd);
					}
				}

				nullify.Clear();
			}

			return items;
		}

		private IEnumerable<FormSerializationData> DoSort(BinderSerializationData binderData) {
			FormSerializationData[] items = new List<FormSerializationData>(binderData.FormInfo).ToArray();

			foreach (FormSerializationData fsd in items) {
				// Keys must be unique, ignoring case; a repeated name and copy makes Add throw.
				_lookupByNameCopy.Add(fsd.GetFormKey(), fsd);
			}

			AssignFormLoadIdValues (binderData, items);

			FormSerializationData parentFormSerialization;
			foreach (FormSerializationData fsd in items) {
				if (fsd.HasParent) {
					// A parent key that isn't in this binder throws KeyNotFoundException.
					parentFormSerialization = _lookupByNameCopy [fsd.GetParentFormKey()];
					parentFormSerialization.AddChild (fsd);
				}
			}

			// Only forms without a parent start a walk; all others are reached through their
			// ancestors.
			FormSerializationData[] baseItems = Array.FindAll(items, item => !item.HasParent);

			List<FormSerializationData> loadList = new List<FormSerializationData>();
			foreach (FormSerializationData fsd in baseItems) {
				AddToLoadList (loadList, fsd);
			}

			loadList = ProcessSpecialCases(loadList);

			// Copy numbers follow the final load order, so a moved form can receive a different
			// number than it arrived with.
			foreach (FormSerializationData fsd in loadList) {
				fsd.FormCopy = ResolveFormCopy(fsd);
			}

			// Must come after renumbering; otherwise children would keep their parent's old copy
			// number.
			foreach (FormSerializationData fsd in baseItems) {
				AdjustParentCopy(fsd);
			}

			foreach (EntrySerializationData esd in binderData.EntryInfo) {
				// The LoadIds were fixed before reordering, so each entry follows its own form
				// even when that form's copy number changed.
				esd.FormCopy = _lookupByLoadId[esd.FormLoadId].FormCopy;
			}

			foreach (OverrideSerializationData osd in binderData.OverrideInfo) {
				osd.FormCopy = _lookupByLoadId [osd.FormLoadId].FormCopy;
			}

			// The child links were needed only for ordering; they are dropped before the list is
			// returned.
			foreach (FormSerializationData fsd in loadList) {
				fsd.ClearChildren();
			}

			return loadList;
		}

		public static IEnumerable<FormSerializationData> Sort (BinderSerializationData binderData) {
			FormSerializationSorter sorter = new FormSerializationSorter();
			return sorter.DoSort (binderData);
		}
	}
}
