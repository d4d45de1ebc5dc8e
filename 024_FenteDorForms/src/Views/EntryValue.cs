using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Properties;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Views {
	/// <summary>
	/// A container for the value and properties of an engine entry.
	/// </summary>
	/// <remarks>
	/// An entry value contains all the data and properties you need to interact
	/// with an entry. This includes entries (not forms). Entry values which are
	/// not created from entries, will not contain some entry-specific data, such
	/// as triggers and links.
	/// </remarks>
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("EntryValue( Id:{ViewElementId} Reference:{Reference.ToString(\"N\")} Style:{Style} Value:{Value} )")]
	public class EntryValue : System.ComponentModel.INotifyPropertyChanged {
#region Private Members. . .
		/// <summary>
		/// Gets or sets the old value.
		/// </summary>
		/// <value>The old value.</value>
		private object OldValue { set { _oldValue = value; } get { return _oldValue; } }
		private object _oldValue;
		private int _viewElementId;
		private ElementReference _reference;
		private object _value;
		private bool _valueChanged;
		private bool _styleChanged;
		private EntryStyles _style;
		private bool _hasLinks;
		private bool _isNumeric;
		private TypeCode _type;
		private ElementClassification _classification;
		private Collection<Literal> _literals = new Collection<Literal>();
		private string _validationRegex = String.Empty;
		private int _maxLength;
		private Features _features = new Features();
#endregion
#region Constructors. . .
		/// <summary>
		/// Initializes a new instance of the <see cref="EntryValue"/> class.
		/// </summary>
		public EntryValue() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="EntryValue"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		public EntryValue(Object value) {
			_value = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EntryValue"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="features">The features.</param>
		public EntryValue(Object value, Features features) {
			_value = value;
			if (features != null) {
				_features = features;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EntryValue"/> class.
		/// </summary>
		/// <param name="reference">The reference.</param>
		/// <param name="value">The value.</param>
		public EntryValue(ElementReference reference, Object value) {
			_reference = reference;
			_value = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EntryValue"/> class.
		/// </summary>
		/// <param name="viewElementId">The view element id.</param>
		/// <param name="reference">The reference.</param>
		public EntryValue(int viewElementId, ElementReference reference) {
			_viewElementId = viewElementId;
			_reference = reference;
		}
#endregion
#region Private Methods. . .
		/// <summary>
		/// Copies defaults from static data when no engine entry is read; a null reference becomes
		/// instance 1, copy 1 of the static reference.
		/// </summary>
		private void Fill(EntryStaticData staticData, ElementReference reference) {
			if (reference != null) {
				Reference = reference;
			} else {
				Reference = ElementReference.CreateInstance(staticData.Reference, 1, 1);
			}
			// Booleans start at false, numerics at 0.0 and anything else at an empty string, so
			// Value is never null after a fill and later sets can convert to its type.
			switch (staticData.EntryType) {
				case TypeCode.Boolean:
					OldValue = false;
					Value = false;
					break;
				default:
					if (staticData.IsNumeric) {
						OldValue = 0.0;
						Value = 0.0;
					} else {
						OldValue = String.Empty;
						Value = String.Empty;
					}
					break;
			}
			// Style is reset and the change flags cleared last, so a freshly filled value reports
			// no pending change even though the setters above raised flags.
			Features = staticData.Features;
			Style = EntryStyles.None;
			Type = staticData.EntryType;
			IsNumeric = staticData.IsNumeric;
			Classification = staticData.ValidationInfo.Classification;
			Literals = staticData.ValidationInfo.Literals;
			MaxLength = staticData.MaxLength;
			ValidationRegex = staticData.ValidationInfo.ValidationRegex;
			// Any literal list marks the entry as a literal classification even if the static
			// validation info did not.
			if (Literals.Count > 0) {
				Classification |= ElementClassification.Literal;
			}
			HasLinks = false;
			ClearChangeFlags();
		}

		/// <summary>
		/// The binder must hold the module and form before the entry can be resolved; the form is
		/// always added without a copy argument, whatever the reference's copy is.
		/// </summary>
		private void EnsureBackingFormIsLoaded(Binder binder) {
			if (false == binder.IsModuleLoaded(Reference.ModuleId)) {
				binder.AddModule(Reference.ModuleId);
			}
			if (false == binder.IsFormLoaded(Reference.ModuleId, Reference.FormId, Reference.FormCopy)) {
				binder.AddForm(Reference.ModuleId, Reference.FormId, null);
			}
		}

		/// <summary>
		/// Estimated flips the entry's required state by forcing the opposite flag; clearing it
		/// drops whichever force flag was set, checking RequiredForceOff first.
		/// </summary>
		private void UpdateEntryStatus(Entry e) {
			if (IsEstimated) {
				if (e.IsRequired) {
					e.RequiredForceOff = true;
				} else {
					e.RequiredForceOn = true;
				}
			} else if (!IsEstimated) {
				if (e.RequiredForceOff) {
					e.RequiredForceOff = false; // turn off Manual flag
				} else if (e.RequiredForceOn) {
					e.RequiredForceOn = false; // turn off Manual flag
				}
			}
			// Overriding an entry disables its self override, and removing the override enables it
			// again.
			if (e.IsOverridden != IsOverridden) {
				e.IsOverridden = IsOverridden;
				e.IsSelfOverrideEnabled = !e.IsOverridden;
			}
			if (e.IsLocked != IsLocked) {
				e.IsLocked = IsLocked;
			}
		}

		/// <summary>
		/// The value is written only when it passes validation and the entry is not a plain
		/// calculated one; a rejected value leaves the entry untouched and adds to the results.
		/// </summary>
		private void UpdateEntryValue(Entry e, BinderUpdateResults results) {
			if (false == ValidateValue(e, results)) {
				return;
			}
			if (false == CanUpdateEntry(e)) {
				return;
			}
			e.Value = Value;
			// Only non-empty values are rounded and set to float the required state.
			if (false == e.IsEmpty) {
				if (e.IsNumeric) {
					e.Round();
				}
				e.RequiredForceFloat = true;
			}
			// After-update triggers get the value read at fill time, not the one just written.
			if (e.HasTriggers) {
				e.CallTriggers(EntryTriggerClassification.AfterUpdate, results, OldValue);
			}
		}

		/// <summary>
		/// Entries flagged against user edits throw before anything is written, so status and value
		/// changes are all or nothing for such entries.
		/// </summary>
		private void UpdateEntry(Entry e, BinderUpdateResults results) {
			if (e.UserEditNotAllowed) {
				throw new EngineException(Resources.InvalidUpdateOfEntryFlaggedToDisallowUserChanges, e.Reference.ToString("N"));
			}
			// Status goes before the value so an override set in the same update lets
			// CanUpdateEntry accept the new value.
			if (StyleChanged) {
				UpdateEntryStatus(e);
			}
			if (ValueChanged) {
				UpdateEntryValue(e, results);
			}
		}

#region INotifyPropertyChanged . . .
		private void OnPropertyChanged(string propertyName) {
			System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) {
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
#endregion
#endregion
#region Public Properties. . .
		/// <summary>
		/// A RW property used for testing/serialization.
		/// </summary>
		public int ViewElementId { set { _viewElementId = value; } get { return _viewElementId; } }

		/// <summary>
		/// RW: Gets or sets the reference.
		/// </summary>
		/// <value>The reference.</value>
		public ElementReference Reference { set { _reference = value; } get { return _reference; } }

		/// <summary>
		/// Gets and sets the value for this entry.
		/// </summary>
		public object Value {
			get { return _value; }
			set {
				// The first assignment onto a null value is stored as is with no change flag and
				// no notification.
				if (_value == null) {
					_value = value;
					return; // status is always set to false.
				}
				// Unequal values are converted to the current value's type, so "5" written into a
				// double becomes 5.0; if that conversion fails the stored value is converted to
				// the incoming type instead.
				if (false == _value.Equals(value)) {
					// An empty string on a numeric entry counts as zero before conversion.
					if (IsNumeric && value is string && String.IsNullOrEmpty(value as string)) {
						value = 0;
					}
					try {
						value = Convert.ChangeType(value, _value.GetType()); // convert to target
					} catch { if (value != null) { _value = Convert.ChangeType(_value, value.GetType()); } } // convert target
				}
				// The change flag is raised only when the values still differ after conversion, so
				// writing 5 over 5.0 is not a change.
				if (false == _value.Equals(value)) {
					_value = value;
					_valueChanged = true;
				}
				// Upper-case classification is applied on every set, changed or not.
				if ((Classification & ElementClassification.Uppercase) == ElementClassification.Uppercase && _value is String) {
					_value = ((String)_value).ToUpperInvariant();
				}
				if (_valueChanged) {
					OnPropertyChanged("Value");
				}
			}
		}

		/// <summary>
		/// Gets and sets whether the value has been changed since the last
		/// binder update. 
		/// </summary>
		/// <value>
		/// True if the value has changed.
		/// </value>
		public bool ValueChanged { set { _valueChanged = value; } get { return _valueChanged; } }

		/// <summary>
		/// Gets and sets whether the style has changed since the last update.
		/// </summary>
		/// <value>
		/// True if the style has changed.
		/// </value>
		public bool StyleChanged { set { _styleChanged = value; } get { return _styleChanged; } }

		/// <summary>
		/// Gets whether the value or style have changed.
		/// </summary>
		/// <value>
		/// True of either the value or status changed.
		/// </value>
		public virtual bool Changed { get { return ValueChanged || StyleChanged; } }

		/// <summary>
		/// RW: Gets or sets the style.
		/// </summary>
		/// <value>The style.</value>
		public EntryStyles Style {
			get { return _style; }
			set {
				if (_style != value) {
					_style = value;
					_styleChanged = true;
				}
				// Raises the notification even when the style is unchanged, unlike the flag
				// setters below.
				OnPropertyChanged("Style");
			}
		}

		/// <summary>
		/// readonly Gets whether the entry is required.
		/// </summary>
		/// <value>True if the entry is required.</value>
		public bool IsRequired { get { return (_style & EntryStyles.Required) == EntryStyles.Required; } }

		/// <summary>
		/// Gets and sets whether the entry has been locked by the binder.
		/// </summary>
		/// <value>
		/// True if the entry has been locked.
		/// </value>
		public bool IsLocked {
			get { return (_style & EntryStyles.Locked) == EntryStyles.Locked; }
			set {
				if (value != IsLocked) {
					if (value) {
						_style |= EntryStyles.Locked;
					} else {
						_style &= ~(EntryStyles.Locked);
					}
					_styleChanged = true;
					OnPropertyChanged("Style");
				}
			}
		}

		/// <summary>
		/// readonly Gets whether the entry can be calculated,
		/// </summary>
		/// <value>True if the entry has reached its end of calc rounds.</value>
		public bool IsCalculated { get { return (_style & EntryStyles.Calculated) == EntryStyles.Calculated; } }

		/// <summary>
		/// readonly Gets whether the entry has been marked as read-only.
		/// </summary>
		public bool AreUserEditsAllowed { get { return (_style & EntryStyles.UserEditsNotAllowed) != EntryStyles.UserEditsNotAllowed; } }

		/// <summary>
		/// Gets and sets whether the entry has been marked as overridden.
		/// </summary>
		/// <value>
		/// True if the entry has been marked overridden.
		/// </value>
		public bool IsOverridden {
			get { return (_style & EntryStyles.Overridden) == EntryStyles.Overridden; }
			set {
				if (value != IsOverridden) {
					if (value) {
						_style |= EntryStyles.Overridden;
					} else {
						_style &= ~(EntryStyles.Overridden);
					}
					_styleChanged = true;
					OnPropertyChanged("Style");
				}
			}
		}

		/// <summary>
		/// Gets and sets whether the value has been marked as estimated.
		/// </summary>
		/// <value>
		/// True if the entry style is estimated.
		/// </value>
		public bool IsEstimated {
			get { return (_style & EntryStyles.Estimated) == EntryStyles.Estimated; }
			set {
				if (value != IsEstimated) {
					if (value) {
						_style |= EntryStyles.Estimated;
					} else {
						_style &= ~(EntryStyles.Estimated);
					}
					_styleChanged = true;
					OnPropertyChanged("Style");
				}
			}
		}

		/// <summary>
		/// RW: Gets or sets whether this entry has links.
		/// </summary>
		/// <value>True if the entry has links.</value>
		public bool HasLinks { set { _hasLinks = value; } get { return _hasLinks; } }

		/// <summary>
		/// RW: Gets or sets whether this entry is numeric.
		/// </summary>
		/// <value>True if the entry is numeric.</value>
		public bool IsNumeric { set { _isNumeric = value; } get { return _isNumeric; } }

		/// <summary>
		/// RW: Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public TypeCode Type { set { _type = value; } get { return _type; } }

		/// <summary>
		/// RW: Gets or sets the classification.
		/// </summary>
		/// <value>The classification.</value>
		public ElementClassification Classification { set { _classification = value; } get { return _classification; } }

		/// <summary>
		/// RW: Gets or sets the literals.
		/// </summary>
		/// <value>The literals.</value>
		public Collection<Literal> Literals { set { _literals = value; } get { return _literals; } }

		/// <summary>
		/// RW: Gets or sets the validation regex string for use with literals.
		/// </summary>
		/// <value>The validation regex string.</value>
		public string ValidationRegex { set { _validationRegex = value; } get { return _validationRegex; } }

		/// <summary>
		/// RW: Gets or sets the max length of the entry.
		/// </summary>
		/// <value>The max length of the entry.</value>
		public int MaxLength { set { _maxLength = value; } get { return _maxLength; } }

		/// <summary>
		/// RW: Gets or sets the features.
		/// </summary>
		/// <value>The features.</value>
		public Features Features { private set { _features = value; } get { return _features; } }
#endregion
#region Public Methods. . .
		/// <summary>
		/// Validates the value if the value has actually changed.
		/// </summary>
		/// <param name="entry">The entry.</param>
		/// <param name="results">The results.</param>
		/// <returns></returns>
		protected virtual bool ValidateValue(Entry entry, BinderUpdateResults results) {
			// An unchanged value is reported invalid, which stops UpdateEntryValue from writing
			// it.
			if (false == ValueChanged) { return false; }
			EntryValidationResult validationResult;
			bool isValidValue = entry.IsValueValidForEntry(Value, out validationResult);
			if (false == isValidValue) {
				results.Add(validationResult);
			}
			return isValidValue;
		}

		/// <summary>
		/// Resets the value and status changed flags.
		/// </summary>
		public void ClearChangeFlags() {
			_valueChanged = false;
			_styleChanged = false;
		}

		/// <summary>
		/// Useful when data must be cloned.
		/// </summary>
		/// <returns>The clone.</returns>
		public virtual EntryValue CreateCopy() {
			// Literals, features and the value are shared with the clone, not copied, and the raw
			// field is set so the value setter's conversion and notification are skipped.
			EntryValue clone = new EntryValue();
			clone.ViewElementId = ViewElementId;
			clone.Reference = Reference;
			clone.Type = Type;
			clone.HasLinks = HasLinks;
			clone.IsNumeric = IsNumeric;
			clone.Classification = Classification;
			clone.Literals = Literals;
			clone.ValidationRegex = ValidationRegex;
			clone.MaxLength = MaxLength;
			clone.Features = Features;
			clone._value = Value;
			clone.ValueChanged = ValueChanged;
			clone.OldValue = OldValue;
			// Style is set before StyleChanged so the flag copied next overwrites the one the
			// setter raises.
			clone.Style = Style;
			clone.StyleChanged = StyleChanged;
			return clone;
		}

		/// <summary>
		/// Updates the binder associated with this data object.
		/// </summary>
		/// <param name="binder">The binder.</param>
		/// <exception cref="EngineException">if there is an update error.</exception>
		public virtual void UpdateBinder(Binder binder) {
			BinderUpdateResults results = new BinderUpdateResults();
			UpdateBinder(binder, results);
			if (results.HasErrors) {
				throw new EngineException("Error Updating Binder\n\t{0}", new object[] { results.ToString() });
			}
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public override String ToString() {
			return ToString(null);
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="formatProvider">The format provider.</param>
		/// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public String ToString(IFormatProvider formatProvider) {
			// Without a provider, or with one that gives no custom formatter for this type, the
			// plain value text is returned; a null value throws here.
			if (null == formatProvider) {
				return Value.ToString();
			}
			System.ICustomFormatter customFormatter = formatProvider.GetFormat(this.GetType()) as System.ICustomFormatter;
			if (null == customFormatter) {
				return Value.ToString();
			}
			return customFormatter.Format(String.Empty, this, formatProvider);
		}

		/// <summary>
		/// Fills this instance from the engine entry.
		/// </summary>
		/// <param name="entry">The entry.</param>
		/// <exception cref="EngineException">If the entry is not found.</exception>
		public void Fill(Entry entry) {
			Binder binder = entry.Mediator.Binder;
			Fill(binder, entry);
		}

		/// <summary>
		/// Updates the entry.
		/// </summary>
		/// <param name="e">The e.</param>
		/// <exception cref="EngineException">If the update fails</exception>
		public void UpdateEntry(Entry e) {
			BinderUpdateResults results = new BinderUpdateResults();
			UpdateEntry(e, results);
			if (results.HasErrors) {
				throw new EngineException("Error Updating Entry", results.ToString());
			}
		}
#endregion
#region Internal Methods. . .
		/// <summary>
		/// A calculated entry takes a user value only while overridden.
		/// </summary>
		static bool CanUpdateEntry(Entry e) {
			return (e.IsCalculated == false || e.IsOverridden == true);
		}

		internal static EntryValue CreateFromEntry(Binder binder, Entry entry) {
			EntryValue entryData = new EntryValue();
			entryData.Fill(binder, entry);
			return entryData;
		}

		internal static EntryValue
		CreateFromEntryStaticData(EntryStaticData staticData, ElementReference reference) {
			EntryValue entryData = new EntryValue();
			entryData.Fill(staticData, reference);
			return entryData;
		}

		internal static EntryValue CreateFromEntryStaticData(EntryStaticData staticData) {
			return CreateFromEntryStaticData(staticData, (ElementReference)null);
		}

		internal void Fill(Binder binder, Entry entry) {
			Reference = entry.Reference;
			Object someValue = entry.Value;
			Literals = entry.GetLiterals();
			EntryStyles style = EntryStyles.None;
			// Calculated is reported only when the entry is not overridden, so an overridden
			// calculated entry looks editable.
			if (entry.IsCalculated && false == entry.IsOverridden) { style |= EntryStyles.Calculated; }
			if (entry.IsScratchpadAttached) { style |= EntryStyles.ScratchpadAttached; }
			if (entry.IsOverridden) { style |= EntryStyles.Overridden; }
			if (entry.IsLocked) { style |= EntryStyles.Locked; }
			if (false == entry.IsEmpty) { style |= EntryStyles.Filled; }
			if (entry.IsRequired) { style |= EntryStyles.Required; }
			// Either force flag shows as estimated, matching how UpdateEntryStatus sets them.
			if (entry.RequiredForceOn || entry.RequiredForceOff) { style |= EntryStyles.Estimated; }
			Features = entry.StaticData.Features;
			Style = style;
			Type = entry.EntryType;
			IsNumeric = entry.IsNumeric;
			// Style and IsNumeric are set before Value so the setter sees the numeric rule, but
			// Classification comes after, so upper-casing is not applied to the filled value.
			Value = someValue;
			OldValue = someValue;
			Classification = entry.Classification;
			MaxLength = entry.StaticData.MaxLength;
			ValidationRegex = entry.StaticData.ValidationInfo.ValidationRegex;
			if (Literals.Count > 0) {
				Classification |= ElementClassification.Literal;
			}
			HasLinks = ViewServices.DoesEntryHaveLinks(binder, entry.Reference);
			ClearChangeFlags();
		}

		/// <summary>
		/// Rebinds the reference to the given copy and reads the engine entry only when the
		/// reference names an entry instance; other references only get the new copy.
		/// </summary>
		internal virtual void Fill(Binder binder, int copy) {
			Reference = ElementReference.CreateInstance(Reference, copy);
			if (true == Reference.IsEntryInstanceReference) {
				EnsureBackingFormIsLoaded(binder);
				Entry entry = GetBackingEntry(binder);
				if (entry == null) { throw new EngineException(Resources.EngineEntryResolutionFailed, Reference.ToString("N")); }
				Fill(binder, entry);
			}
		}

		internal Entry GetBackingEntry(Binder binder) {
			return binder.GetEntry(Reference);
		}

		internal virtual void UpdateBinder(Binder binder, BinderUpdateResults results) {
			// Any failure, including a missing entry, is recorded in the results instead of
			// thrown, so one bad value does not stop a batch.
			try {
				EnsureBackingFormIsLoaded(binder);
				if (Reference.IsEntryInstanceReference) {
					Entry e = GetBackingEntry(binder);
					UpdateEntry(e, results);
				}
			}
			catch (Exception x) {
				results.Add(new EntryUpdateError(Reference, "Error Updating Entry", x));
			}
		}

		internal void CallTriggers(Binder binder, EntryTriggerClassification triggerClassification, BinderUpdateResults results) {
			Entry e = GetBackingEntry(binder);
			if (e.HasTriggers) {
				e.CallTriggers(triggerClassification, results, OldValue);
			}
		}
#region INotifyPropertyChanged Members
		/// <summary>
		/// The handlers are left out of serialization so listeners are not serialized with the
		/// value.
		/// </summary>
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
#endregion
#endregion
	}
}
