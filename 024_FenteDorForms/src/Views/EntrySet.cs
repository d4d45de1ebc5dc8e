using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Properties;
using Form = FenteDor.Forms.Engine.Form;

namespace FenteDor.Forms.Views {
	/// <summary>
	/// A collection of EntryValueSetItems.
	/// </summary>
	/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Class/*" />
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	public class EntrySet : EntryValue, IEnumerable<EntrySetItem> {
#region Private Members. . .
		private EntrySetDefinition _definition;
		private Collection<EntrySetItem> _items = new Collection<EntrySetItem>();
#endregion
#region Constructors. . .
		/// <summary>
		/// Initializes a new instance of the <see cref="EntrySet"/> class based
		/// on the specified <paramref name="definition" />.
		/// </summary>
		/// <param name="definition">The definition.</param>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Constructors/*" />
		public EntrySet(EntrySetDefinition definition)
				: base(0, ElementReference.Empty) {
			_definition = definition;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EntrySet"/> class based
		/// on the specified <paramref name="definition" />.
		/// </summary>
		/// <param name="viewElementId">A view-element ID.</param>
		/// <param name="definition">The definition.</param>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Constructors/*" />
		public EntrySet(int viewElementId, EntrySetDefinition definition)
				: base(viewElementId, ElementReference.Empty) {
			_definition = definition;
		}
#endregion
#region Private Methods. . .
		/// <summary>
		/// Counts leading non-empty rows from row 1, stopping at the first empty row or past the
		/// statement's line count; rows after a gap are not counted. A null statement gives 0.
		/// </summary>
		private int GetMaxStatementRowWithData(Statement stmt) {
			if (null == stmt) { return 0; }
			int currentRow = 1;
			bool gotData = false;
			int maxRow = stmt.StaticData.StatementLineCount;
			do {
				if (currentRow <= maxRow) {
					gotData = false == stmt.IsRowEmpty(currentRow);
				} else {
					gotData = false;
				}
				if (gotData) {
					++currentRow;
				}
			} while (gotData);
			return --currentRow;
		}

		private void ClearItems() {
			_items.Clear();
		}
#endregion
#region Private Methods - Updating . . .
		private void UpdateItemList(Binder binder, BinderUpdateResults results, List<EntrySetItem> listToUpdate, Predicate<EntrySetItem> match) {
			List<EntrySetItem> sublist = listToUpdate.FindAll(match);
			foreach (EntrySetItem item in sublist) {
				item.Update(binder, results);
			}
		}
#endregion
#region Private Methods - N New Item . . .
		private int GetItemCountWithMatchingDefinition(EntrySetItemDefinition itemDefinition) {
			int count = 0;
			foreach (EntrySetItem item in _items) {
				if (item.Definition.Name == itemDefinition.Name) {
					++count;
				}
			}
			return count;
		}
#endregion
#region Protected Methods. . .
		/// <summary>
		/// Validates the value if the value has actually changed.
		/// </summary>
		/// <remarks>
		/// Overrides EntryValue.ValidatedValue since EntrySets don't have a single value.
		/// </remarks>
		/// <param name="entry">The entry.</param>
		/// <param name="results">The results.</param>
		/// <returns></returns>
		protected override bool ValidateValue(Entry entry, BinderUpdateResults results) {
			/* empty override */
			return true;
		}
#endregion
#region Internal Methods. . .
		/// <summary>
		/// Rebuilds the items from scratch; the copy argument is not used. Statement-backed
		/// definitions give one item per filled row of each matching form, others one item per
		/// form.
		/// </summary>
		internal override void Fill(Binder binder, int copy) {
			ClearItems();
			foreach (EntrySetItemDefinition itemDef in _definition.Items) {
				ICollection<Form> matchingForms = itemDef.GetMatchingForms(binder);
				if (0 == matchingForms.Count) {
					continue;
				}
				if (itemDef.BackingFormIsStatement) {
					foreach (Form form in matchingForms) {
						int maxStatementRow = GetMaxStatementRowWithData(form as Statement);
						for (int currentStatementRow = 1; currentStatementRow <= maxStatementRow; ++currentStatementRow) {
							_items.Add(EntrySetItem.Create(itemDef, binder, form, currentStatementRow));
						}
					}
					continue;
				}
				foreach (Form form in matchingForms) {
					_items.Add(EntrySetItem.Create(itemDef, binder, form));
				}
			}
		}
		internal override void UpdateBinder(Binder binder, BinderUpdateResults results) {
			// Works on a snapshot so items changing the list while updating do not break the
			// loops.
			List<EntrySetItem> copyOfItems = new List<EntrySetItem>(_items);
			// Updates run before deletions and deletions before additions, so new items take
			// positions after removals are applied.
			UpdateItemList(binder, results, copyOfItems, delegate (EntrySetItem item) { return EntrySetItemState.Updated == item.State; });
			UpdateItemList(binder, results, copyOfItems, delegate (EntrySetItem item) { return EntrySetItemState.Deleted == item.State; });
			UpdateItemList(binder, results, copyOfItems, delegate (EntrySetItem item) { return EntrySetItemState.Added == item.State; });
			// Items are read back from the binder afterwards, so item states and any unsaved new
			// items are replaced.
			Fill(binder); // fill the items because new things may have been added/deleted.
		}
#endregion
#region Public Properties. . .
		/// <summary>
		/// readonly Gets the caption associated with this entry set.
		/// </summary>
		/// <value>The caption.</value>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Caption/*" />
		public string Caption { get { return Definition.Caption; } }

		/// <summary>
		/// readonly Gets the definition.
		/// </summary>
		/// <value>The definition.</value>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Definition/*" />
		public EntrySetDefinition Definition { get { return _definition; } }

		/// <summary>
		/// readonly Gets the count of EntrySetItems in this EntryValueSet.
		/// </summary>
		/// <value>The number of items.</value>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Count/*" />
		public int Count { get { return _items.Count; } }

		/// <summary>
		/// readonly Gets the <see cref="EntrySetItem"/> at <paramref name="index"/>.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Item/*" />
		public EntrySetItem this[int index] { get { return _items[index]; } }
#endregion
#region Public Methods - Fill and Updating . . .
		/// <summary>
		/// Fills the specified binder.
		/// </summary>
		/// <param name="binder">The binder.</param>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/Fill/*" />
		public void Fill(Binder binder) {
			Fill(binder, 0);
		}
#endregion
#region Public Methods - N New Item . . .
		/// <summary>
		/// Creates a new item.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="EngineException">
		/// If the <see cref="EntrySet"/> contains more than one <see cref="EntrySetItemDefinition"/>.
		/// </exception>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/New/*" />
		public EntrySetItem NewItem() {
			// The parameterless form is only allowed when the set has exactly one item definition.
			if (1 != Definition.Items.Count) {
				throw new EngineException(Resources.EntrySetItemDefinitionRequired);
			}
			return NewItem(Definition.Items[0]);
		}

		/// <summary>
		/// Creates a new item for the specified <paramref name="itemDefinition" />.
		/// </summary>
		/// <param name="itemDefinition">The item definition.</param>
		/// <returns></returns>
		/// <exception cref="EngineException">
		/// If the definition is not part of the EntrySet.
		/// </exception>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/New2/*" />
		public EntrySetItem NewItem(EntrySetItemDefinition itemDefinition) {
			// The new position is one past the items already held for that definition: the form
			// copy for plain forms, the statement row for statements. With three rows held, the
			// new item gets row 4.
			EntrySetItem item = null;
			if (false == itemDefinition.BackingFormIsStatement) {
				item = new EntrySetItem(itemDefinition, GetItemCountWithMatchingDefinition(itemDefinition) + 1, 1);
			}
			else {
				item = new EntrySetItem(itemDefinition, 1, GetItemCountWithMatchingDefinition(itemDefinition) + 1);
			}
			_items.Add(item);
			item.State = EntrySetItemState.Added;
			return item;
		}
#endregion
#region IEnumerable<EntrySetItem> Members
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.Generic.IEnumerator`1"></see> object that can be used to iterate through the collection.
		/// </returns>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/IEnumerable_EntrySetItem2EnumeratorMethod/*" />
		public IEnumerator<EntrySetItem> GetEnumerator() {
			foreach (EntrySetItem item in _items) {
				yield return item;
			}
		}
#endregion
#region IEnumerable Members
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		/// <include file="XmlComments/EntryValue.xml" path="EntrySet/IEnumerable_IEnumerator2EnumeratorMethod/*" />
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			foreach (EntrySetItem item in _items) {
				yield return item;
			}
		}
#endregion
	}
}
