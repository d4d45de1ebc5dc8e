using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Base entry
    /// </summary>
    [DebuggerDisplay("Entry({Name} Copy:{Copy} Status:{Status} Value:{Value})")]
    public abstract class Entry : BinderElement, IEntry
    {
        internal abstract CalculationDataValue GetCalculationDataValue();

        /// <summary>
        /// Gets the default value of an entry
        /// </summary>
        /// <returns></returns>
        public abstract object GetDefaultValue();

        private event AttachedScratchpads AttachedScratchpads;

        private const int _defaultCopy = 1;
        private readonly EntryStaticData _staticData;
        private Form _ownerForm;
        internal Entry(CalcEngineMediator mediator, EntryStaticData staticData, Form owner)
            : this(mediator, staticData, owner, _defaultCopy)
        {
        }
        internal Entry(CalcEngineMediator mediator, EntryStaticData staticData, Form owner, int copy)
            : base(mediator)
        {
            _staticData = staticData;
            _ownerForm = owner;
            _copy = copy;
            if (_staticData.ActivateCalculationOnLoad)
            {
                IsCalcActive = true;
            }
        }
        private bool _privateValueSet = false;
        private bool _inCalculation = false;
        private ElementReference _elementReference;

        /// <summary>
        /// Decides whether a read should run the calculation now. A calculation already in progress
        /// always returns false, which stops an entry that depends on itself from recursing. A
        /// forced request wins over every other rule. An always-calculated entry that has been
        /// invalidated recomputes even when it is overridden.
        /// </summary>
        private bool CanCompute(bool forceIfPossible)
        {
            if (_inCalculation)
            {
                return false;
            }
            if (forceIfPossible)
            {
                return true;
            }
            if (IsAlwaysCalculated)
            {
                if (IsValid == false)
                {
                    // alway calculated, but shortcircuited
                    return true;
                }
            }
            if (IsOverridden || IsValid)
            {
                return false;
            }
            // An entry with no active calculation is marked valid here, so later reads return at
            // the IsValid check above instead of reaching this point again.
            bool canComputeAndSetToValid = IsCalculated;
            if (IsCalculated == false)
            {
                IsValid = true; // No sense in always calling if we never go in
            }
            return canComputeAndSetToValid;
        }

        /// <summary>
        /// Runs before a user or external write. Writes made by the calculation itself return early
        /// through _privateValueSet. For a group member, the whole group is cleared and its
        /// calculated members are overridden before the new value lands.
        /// </summary>
        private void BeforeValueSet()
        {
            if (_privateValueSet)
            {
                return;
            }
            if (IsAlwaysCalculated)
            {
                return;
            }
            if (IsEntryGroupMember)
            {
                Form _form = OwnerForm;
                EntryGroup entryGroup = _form.GetEntryGroup(EntryGroupId);
                entryGroup.ClearValues(_form);
                entryGroup.SetOverrideOnGroup(true, _form, delegate(Entry item) { return item.IsCalculated; });
            }
        }

        /// <summary>
        /// Runs after a write. It fixes the group default, marks a calculated entry as overridden
        /// so the calculation will not replace the user value, then invalidates dependents and
        /// recomputes them. With no mediator, nothing beyond the value itself changes.
        /// </summary>
        private void AfterValueSet()
        {
            if (_privateValueSet)
            {
                return;
            }
            if (this.Mediator == null)
            {
                return;
            }
            if (IsEntryGroupMember)
            {
                EntryGroup entryGroup = OwnerForm.GetEntryGroup(EntryGroupId);
                entryGroup.InsureDefaultSetIfNeeded(OwnerForm);
            }
            if (IsCalculated)
            {
                IsOverridden = true;
            }
            Invalidate();
            Mediator.ComputeAllInvalidEntries();
        }

        private void Invalidate()
        {
            if (Mediator == null)
            {
                return;
            }
            Mediator.InvalidateDependentEntries(this);
        }


        private bool RequiresValidation
        {
            get
            {
                return HasValidators || HasLiterals;
            }
        }


        /// <summary>
        /// Gets the static data object that holds just the configuration for this entry
        /// </summary>
        /// <value>The static data.</value>
        public EntryStaticData StaticData
        {
            get { return _staticData; }
        }

        /// <summary>
        /// Returns the <see cref="ElementClassification"/> for a particular Entry
        /// </summary>
        /// <value>The classification.</value>
        public ElementClassification Classification
        {
            get
            {
                return _staticData.ValidationInfo.Classification;
            }
        }

        /// <summary>
        /// Corresponds to the Documents StaticData table Ordinal column
        /// </summary>
        /// <value>The id.</value>
        public int Id
        {
            get { return _staticData.Id; }
        }

        /// <summary>
        /// Corresponds to the Documents StaticData table EntryGroupId column
        /// for a particular Entry
        /// </summary>
        /// <value>The entry group id.</value>
        public int EntryGroupId
        {
            get { return _staticData.EntryGroupId; }
        }

        /// <summary>
        /// Returns whether an entry belonging to a Entry group is the default entry
        /// </summary>
        /// <value><c>true</c> if this instance is default for group; otherwise, <c>false</c>.</value>
        public bool IsDefaultForGroup
        {
            get { return _staticData.IsDefaultForGroup; }
        }

        /// <summary>
        /// Returns whether an entry is calculated or not
        /// </summary>
        /// <value><c>true</c> if this instance is always calculated; otherwise, <c>false</c>.</value>
        public bool IsAlwaysCalculated
        {
            get { return _staticData.IsAlwaysCalculated; }
        }

        internal Calculation Calc
        {
            get { return new Calculation(_staticData.Calc); }
        }

        internal Calculation RequiredCalc
        {
            get { return new Calculation(_staticData.RequiredCalc); }
        }

        /// <summary>
        /// Reference for an entry 
        /// </summary>
        /// <value>The reference.</value>
        public ElementReference Reference
        {
            // The cached reference is rebuilt whenever the owner form's copy changes, so a
            // reference built before the form copy was renumbered is never returned. A change to
            // the entry's own Copy clears the cached reference so it is rebuilt.
            get
            {
                if (_elementReference == null || _elementReference.FormCopy != OwnerForm.Copy)
                {
                    Form form = OwnerForm;
                    ModuleStaticData module = _staticData.Parent.Parent;
                    PackageStaticData package = module.Parent;
                    _elementReference = ElementReference.CreateInstance(package.Id, module.Id,
                        form.Id, form.Copy, _staticData.Id, Copy);
                }
                return _elementReference;
            }
        }

        /// <summary>
        /// Returns whether an entry is of Numeric DataType or Not.
        /// </summary>
        /// <value><c>true</c> if this instance is numeric type; otherwise, <c>false</c>.</value>
        public bool IsNumeric
        {
            get
            {
                return _staticData.IsNumeric;
            }
        }

        /// <summary>
        /// The value of an entry 
        /// </summary>
        /// <value>The value.</value>
        public object Value
        {
            get
            {
                switch (EntryType)
                {
                    case TypeCode.String:
                        return AsString;
                    case TypeCode.Boolean:
                        return AsBoolean;
                    case TypeCode.Int32:
                        return AsInt32;
                    case TypeCode.Double:
                        return AsDouble;
                    case TypeCode.DateTime:
                        return AsDateTime;
                    case TypeCode.Decimal:
                        return AsDecimal;
                }
                return null;
            }
            // Null and empty strings become the type's default value before conversion. Conversion
            // always uses the invariant culture, so "1.5" parses the same on every machine. A
            // conversion failure is rethrown as EngineException with the entry reference and the
            // rejected value. The typed setter already runs the recalculation, and IsValid is set
            // only after that.
            set
            {
                if (value == null)
                {
                    value = GetDefaultValue();
                }
                // The line below fixes the problem that System.Convert.ToDateTime() 
                // will convert an empty string into a default DateTime object
                // which happens to be 1/1/1.  However, users can blank out a date
                // and use string entry types to store dates.
                if (value is string && ((string)value).Length == 0)
                {
                    value = GetDefaultValue();
                }
                try
                {
                    // Try to conver the value to the approriate data type for the entry.
                    switch (EntryType)
                    {
                        case TypeCode.String:
                            AsString = Convert.ToString(value, CultureInfo.InvariantCulture);
                            break;
                        case TypeCode.Boolean:
                            AsBoolean = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                            break;
                        case TypeCode.Int32:
                            AsInt32 = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            break;
                        case TypeCode.Double:
                            AsDouble = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            break;
                        case TypeCode.DateTime:
                            AsDateTime = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                            break;
                        case TypeCode.Decimal:
                            AsDecimal = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    throw new EngineException(Properties.Resources.EntrySetValueError, ex, Reference.ToString("N"), value);
                }
                IsValid = true;
            }
        }

        /// <summary>
        /// The current datatype of an entry
        /// </summary>
        /// <value>The type of the entry.</value>
        public TypeCode EntryType
        {
            get { return _staticData.EntryType; }
        }

        /// <summary>
        /// Returns whether calculation for an entry should be activated on Loading the form 
        /// </summary>
        /// <value>
        /// 	<c>true</c> if calculation should be activated on load; otherwise, <c>false</c>.
        /// </value>
        public bool ActivateCalculationOnLoad
        {
            get { return _staticData.ActivateCalculationOnLoad; }
        }

        /// <summary>
        /// Returns whether an Entry has calculation defined or not.
        /// </summary>
        /// <value><c>true</c> if this instance has calc; otherwise, <c>false</c>.</value>
        public bool HasCalc
        {
            get { return _staticData.HasCalc; }
        }


        /// <summary>
        /// Returns whether an entry has Required calculation defined or not
        /// </summary>
        /// <value><c>true</c> if this instance has required calc; otherwise, <c>false</c>.</value>
        public bool HasRequiredCalc
        {
            get { return _staticData.HasRequiredCalc; }
        }


        /// <summary>
        /// Name of the entry
        /// </summary>
        /// <value>The name of the entry.</value>
        public string Name
        {
            get { return _staticData.Name; }
        }

        /// <summary>
        /// Returns whether an entry is carry forward entry or not.
        /// </summary>
        /// <value><c>true</c> if this instance is carry forward; otherwise, <c>false</c>.</value>
        public bool IsCarryForward
        {
            get { return _staticData.IsCarryForward; }
        }

        /// <summary>
        /// Returns whether an entry can have specfied number of characters as value
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [ignore max length]; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreMaxLength
        {
            get { return _staticData.IgnoreMaxLength; }
        }

        /// <summary>
        /// Returns whether an entry is not calculated yet.
        /// </summary>
        /// <value><c>true</c> if this instance is un calc; otherwise, <c>false</c>.</value>
        public bool IsUncalc
        {
            // This is true only when the calculation uses the uncalc function and the user has
            // overridden the value.
            get { return _staticData.CalculationUsesUncalcFunction && IsOverridden; }
        }

        /// <summary>
        /// Will return false for calculated or default values that are not overridden 
        /// or carried forward
        /// </summary>
        public bool ShouldValueBeSaved
        {
            // Overridden and carry-forward values are always saved. Calculated values are never
            // saved, because they can be rebuilt. Any other value is saved only when it differs
            // from the type default.
            get
            {
                if (IsOverridden || IsCarryForward)
                {
                    return true;
                }
                if (IsCalculated)
                {
                    return false;
                }
                return !IsDefaultValue;
            }
        }

        /// <summary>
        /// Returns whether an entry is visible on windows DefaultView
        /// </summary>
        /// <value><c>true</c> if this instance is visible on default view; otherwise, <c>false</c>.</value>
        public bool IsVisibleOnDefaultView
        {
            get { return StaticData.IsVisibleOnDefaultView; }
        }

        /// <summary>
        /// Returns whether Rounding is to performed or not
        /// </summary>
        public bool IsRoundingRequired
        {
            get { return StaticData.IsRoundingRequired; }
        }

        /// <summary>
        /// Returns whether an entry belongs to Entry group or not.
        /// </summary>
        /// <value><c>true</c> if this instance is in the entry group; otherwise, <c>false</c>.</value>
        public bool IsEntryGroupMember
        {
            get { return _staticData.IsEntryGroupMember; }
        }


        private int _copy = _defaultCopy;

        /// <summary>
        /// The current copy number of this entry within the parent form copy.
        /// Setting a copy other than the default on a non spawnable entry is an error.
        /// </summary>
        /// <value>The copy.</value>
        public int Copy
        {
            get { return _copy; }
            // Only spawnable entries can take a copy number other than 1.
            internal set
            {
                if (IsSpawnable == false && value != _defaultCopy)
                {
                    throw new EngineException("Attmpt to assign an Entry copy value of {0} to a non spawnable entry, {1}",
                        value, Reference.ToString("N"));
                }
                _copy = value;
                _elementReference = null;
            }
        }


        /// <summary>
        /// Form in which an entry is present
        /// </summary>
        /// <value>The owner form.</value>
        public Form OwnerForm { get { return _ownerForm; } }


        /// <summary>
        /// Returns whether an entry has form links or not.
        /// </summary>
        /// <value><c>true</c> if this instance has form links; otherwise, <c>false</c>.</value>
        public bool HasFormLinks
        {
            get
            {
                if (EntryType == TypeCode.Boolean)
                {
                    return false;
                }
                return HasCalc;
            }
        }


        /// <summary>
        /// Returns whether an entry has triggers or not.
        /// </summary>
        /// <value><c>true</c> if this instance returns triggers; otherwise, <c>false</c>.</value>
        public bool HasTriggers
        {
            get { return _staticData.HasTriggers; }
        }


        /// <summary>
        /// Returns whether an entry has user data or not
        /// </summary>
        public bool HasUserData
        {
            // && binds tighter than ||, so this reads as (not calculated and not default) or
            // overridden.
            get
            {
                return IsCalculated == false && IsDefaultValue == false || IsOverridden;
            }
        }

        /// <summary>
        /// Returns whether an entry has literal validation entries or not.
        /// </summary>
        /// <value><c>true</c> if this instance has literals; otherwise, <c>false</c>.</value>
        public bool HasLiterals
        {
            get
            {
                return StaticData.HasLiterals;
            }
        }

        /// <summary>
        /// Returns whether an entry is receiving data from a statement form 
        /// </summary>
        public bool DataFlowsFromStatement
        {
            get
            {
                // With no statement references this returns false at once, without touching the
                // mediator. Otherwise it returns true when at least one used statement copy under
                // this form can carry a value into this entry.
                ElementReference[] statementReferences = StaticData.StatementsReferenced;

                if (statementReferences.Length == 0) return false;

                Binder binder = Mediator.Binder;
                var currentForm = OwnerForm;
                IEnumerable<Form> statementForms =
                    from statement in statementReferences
                    from frm in binder.GetFormCopies(statement)
                    where frm.IsStatement && frm.IsChildOf(currentForm) && frm.Status != FormStatus.Unused
                    select frm;

                return statementForms.Any(stmt => Form.CanCarryValue(binder, stmt.Reference, this.Reference));

            }
        }


        private EntryStatus _status = EntryStatus.SelfOverrideEnabled;

        /// <summary>
        /// Status flags of an entry
        /// </summary>
        public EntryStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }


        private EntryRequiredStatus _requiredStatus = EntryRequiredStatus.Float;

        /// <summary>
        /// Required status of an entry required status.
        /// </summary>
        /// <value>The required status of an entry.</value>
        public EntryRequiredStatus RequiredStatus
        {
            get
            {
                return _requiredStatus;
            }
            // Any status containing the Float bit also turns off self override.
            set
            {
                _requiredStatus = value;
                if ((_requiredStatus & EntryRequiredStatus.Float) == EntryRequiredStatus.Float)
                {
                    IsSelfOverrideEnabled = false;
                }
            }
        }

        /// <summary>
        /// Returns whether an entry is valid or not
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get
            {
                return (Status & EntryStatus.Valid) == EntryStatus.Valid;
            }
            // Clearing validity is ignored on an overridden entry that is not always calculated,
            // so the user value is not recalculated over. Dependents are invalidated only when the
            // entry was valid before.
            set
            {
                if (value)
                {
                    Status |= EntryStatus.Valid;
                }
                else
                {
                    bool wasValid = (Status & EntryStatus.Valid) == EntryStatus.Valid;
                    if (IsOverridden && IsAlwaysCalculated == false)
                    {
                        Debug.WriteLine("Wrote over an overridden value with a calculated value");
                    }
                    else
                    {
                        Status &= ~EntryStatus.Valid;
                    }
                    if (wasValid)
                    {
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether an entry is imported or not
        /// </summary>
        /// <value><c>true</c> if this instance is imported; otherwise, <c>false</c>.</value>
        public bool IsImported
        {
            get
            {
                return (Status & EntryStatus.Imported) == EntryStatus.Imported;
            }
            set
            {
                if (value)
                {
                    Status |= EntryStatus.Imported;
                }
                else
                {
                    Status &= ~EntryStatus.Imported;
                }
            }
        }

        /// <summary>
        /// Returns whether an entry is overridden or not
        /// </summary>
        /// <value><c>true</c> if this instance is overridden; otherwise, <c>false</c>.</value>
        public bool IsOverridden
        {
            get
            {
                return (Status & EntryStatus.Overridden) == EntryStatus.Overridden;
            }
            set
            {
                SetOverrideStatus(value, true);
            }
        }

        /// <summary>
        /// The override flag and the validity bit change together. Overriding marks the value
        /// valid, and removing the override invalidates it so the calculation runs again. Group
        /// propagation happens even when this entry's flag is unchanged. The group calls in with
        /// alsoSetEntryGroupMembers false, which prevents endless mutual recursion.
        /// </summary>
        internal void SetOverrideStatus(bool value, bool alsoSetEntryGroupMembers)
        {
            if (IsOverridden != value)
            {
                if (value)
                {
                    Status |= EntryStatus.Overridden;
                }
                else
                {
                    Status &= ~EntryStatus.Overridden;
                }
                IsValid = value;
            }
            if (IsEntryGroupMember)
            {
                if (alsoSetEntryGroupMembers)
                {
                    EntryGroup entryGroup = OwnerForm.GetEntryGroup(EntryGroupId);
                    entryGroup.SetOverrideOnGroup(value, OwnerForm);
                }
            }
        }

        /// <summary>
        /// Returns if Calculation is active or not
        /// </summary>
        /// <value><c>true</c> if this instance is calc active; otherwise, <c>false</c>.</value>
        public bool IsCalcActive
        {
            get
            {
                // The flag counts only when the entry has a calculation, so a stale CalcActive bit
                // on an entry without one reads as false.
                return HasCalc && (Status & EntryStatus.CalcActive) == EntryStatus.CalcActive;

            }
            set
            {
                if (HasCalc == false)
                {
                    if (value)
                    {
                        throw new ArgumentException("Setting IsCalcActive to true on an Entry with no calculation is not allowed");
                    }
                }
                if (value)
                {
                    Status |= EntryStatus.CalcActive;
                }
                else
                {
                    Status &= ~EntryStatus.CalcActive;
                }
            }
        }

        /// <summary>
        /// Returns whether an entry has calculations done or not
        /// </summary>
        public bool IsCalculated
        {
            // An entry counts as calculated when it always calculates, when its calculation is
            // active and not overridden, or when it has a scratchpad attached, even if it has no
            // active calculation.
            get
            {
                if (IsAlwaysCalculated)
                {
                    // IsAlwaysCalculated is cheaper
                    // than getting clacifications
                    return true;
                }
                if (IsCalcActive && IsOverridden == false)
                {
                    return true;
                }
                return IsScratchpadAttached;
            }
        }


        /// <summary>
        /// Returns whether an entry is using Scratchpad or not
        /// </summary>
        /// <value><c>true</c> if this instance is scratchpad attached; otherwise, <c>false</c>.</value>
        public bool IsScratchpadAttached
        {
            get
            {
                return (Status & EntryStatus.ScratchpadAttached) == EntryStatus.ScratchpadAttached;
            }
            set
            {
                if (value)
                {
                    Status |= EntryStatus.ScratchpadAttached;
                }
                else
                {
                    Status &= ~EntryStatus.ScratchpadAttached;
                }
            }
        }

        /// <summary>
        /// Returns whether a user is allowed to edit an entry or not
        /// </summary>
        public bool UserEditNotAllowed
        {
            get
            {
                return _staticData.UserEditNotAllowed;
            }
        }

        /// <summary>
        /// Returns whether an enetry is a required one or not
        /// </summary>
        public bool IsRequired
        {
            get
            {
                return (_status & EntryStatus.Required) == EntryStatus.Required;
            }
            set
            {
                if (value)
                {
                    Status |= EntryStatus.Required;
                }
                else
                {
                    Status &= ~EntryStatus.Required;
                }
            }
        }

        /// <summary>
        /// Returns whether an entry is locked or not
        /// </summary>
        /// <returns></returns>
        public bool IsLocked
        {
            get
            {
                return (_status & EntryStatus.Locked) == EntryStatus.Locked;
            }
            set
            {
                SetLockedStatus(value, true);
            }
        }

        /// <summary>
        /// Returns whether an entry is empty or not
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return IsDefaultValue;
            }
        }

        /// <summary>
        /// Whether or not an entry is spawnable
        /// </summary>
        /// <value><c>true</c> if this instance is spawnable; otherwise, <c>false</c>.</value>
        public bool IsSpawnable
        {
            get
            {
                return _staticData.IsSpawnable;
            }
        }

        /// <summary>
        /// Returns whether an entry is having default value or not
        /// </summary>
        /// <value><c>true</c> if this instance is default value; otherwise, <c>false</c>.</value>
        public bool IsDefaultValue
        {
            get
            {
                switch (_staticData.EntryType)
                {
                    case TypeCode.Empty:
                        return false;
                    case TypeCode.Boolean:
                        return !BooleanValue;
                    case TypeCode.DateTime:
                        return DateTimeValue == DateTime.MinValue;
                    case TypeCode.Decimal:
                        // Decimal defaults are compared with a scale of one, the value 0.0.
                        // Because decimal equality ignores scale, a plain 0 compares equal as
                        // well.
                        return DecimalValue == new decimal(0,0,0,false,1);
                    case TypeCode.Double:
                        return DoubleValue == 0D;
                    case TypeCode.Int32:
                        return Int32Value == 0;
                    case TypeCode.String:
                        return StringValue.Length == 0;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns whether an entry have self override is enabled or not.
        /// </summary>
        /// <value><c>true</c> if this instance is self override enabled; otherwise, <c>false</c>.</value>
        public bool IsSelfOverrideEnabled
        {
            get
            {
                return (_status & EntryStatus.SelfOverrideEnabled) == EntryStatus.SelfOverrideEnabled;
            }
            set
            {
                if (value)
                {
                    Status |= EntryStatus.SelfOverrideEnabled;
                }
                else
                {
                    Status &= ~EntryStatus.SelfOverrideEnabled;
                }
            }
        }

        /// <summary>
        /// Returns whether an Entry allows Scratchpad or not
        /// </summary>
        /// <value><c>true</c> if this instance can attach scratchpad; otherwise, <c>false</c>.</value>
        public bool CanAttachScratchpad
        {
            get
            {
                return _staticData.IsScratchpadAllowed;
            }
        }

        /// <summary>
        /// Returns whether an entry has a validator for it or not
        /// </summary>
        /// <value><c>true</c> if this instance has validators; otherwise, <c>false</c>.</value>
        public bool HasValidators
        {
            get
            {
                return this.StaticData.HasValidators;
            }
        }

        /// <summary>
        /// Sets Entry Required to True
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [required force on]; otherwise, <c>false</c>.
        /// </value>
        public bool RequiredForceOn
        {
            // Each forced state clears the other two before setting its own bit, so at most one
            // forced bit is set at a time. Clearing the last bit falls back to Float. Every change
            // marks the owner form Stale and recomputes the required flag at once.
            get
            {
                return (_requiredStatus & EntryRequiredStatus.ForceOn) == EntryRequiredStatus.ForceOn;
            }
            set
            {
                if (value)
                {
                    _requiredStatus &= ~EntryRequiredStatus.ForceOff;
                    _requiredStatus &= ~EntryRequiredStatus.ForceFloat;
                    _requiredStatus |= EntryRequiredStatus.ForceOn;
                }
                else
                {
                    _requiredStatus &= ~EntryRequiredStatus.ForceOn;
                    if (_requiredStatus == 0)
                    {
                        _requiredStatus = EntryRequiredStatus.Float;
                    }
                }
                this.OwnerForm.Status = FormStatus.Stale;
                ComputeRequired();
            }
        }

        /// <summary>
        /// Sets Entry required to false
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [required force off]; otherwise, <c>false</c>.
        /// </value>
        public bool RequiredForceOff
        {
            get
            {
                return (_requiredStatus & EntryRequiredStatus.ForceOff) == EntryRequiredStatus.ForceOff;
            }
            set
            {
                if (value)
                {
                    _requiredStatus &= ~EntryRequiredStatus.ForceOn;
                    _requiredStatus &= ~EntryRequiredStatus.ForceFloat; // reset float if it is there
                    _requiredStatus |= EntryRequiredStatus.ForceOff;
                }
                else
                {
                    _requiredStatus &= ~EntryRequiredStatus.ForceOff;
                    if (_requiredStatus == 0)
                    {
                        _requiredStatus = EntryRequiredStatus.Float;
                    }
                }
                this.OwnerForm.Status = FormStatus.Stale;
                ComputeRequired();
            }
        }

        /// <summary>
        /// Sets the required status of an entry to forced float
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [required force float]; otherwise, <c>false</c>.
        /// </value>
        public bool RequiredForceFloat
        {
            get
            {
                return (_requiredStatus & EntryRequiredStatus.ForceFloat) == EntryRequiredStatus.ForceFloat;
            }
            set
            {
                if (value)
                {
                    _requiredStatus &= ~EntryRequiredStatus.ForceOn;
                    _requiredStatus &= ~EntryRequiredStatus.ForceOff;
                    _requiredStatus |= EntryRequiredStatus.ForceFloat;
                }
                else
                {
                    // Unlike the other two setters, clearing ForceFloat does not fall back to
                    // Float, so the status can be left at zero.
                    _requiredStatus &= ~EntryRequiredStatus.ForceFloat;
                }
                this.OwnerForm.Status = FormStatus.Stale;
                ComputeRequired();
            }
        }

        /// <summary>
        /// Gets  the Int32 value of an entry
        /// </summary>
        /// <value>The Int32 value.</value>
        protected virtual int Int32Value
        {
            get
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
        }

        /// <summary>
        /// Gets  the string value of an entry
        /// </summary>
        /// <value>The string value.</value>
        protected virtual string StringValue
        {
            get
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
        }

        /// <summary>
        /// Gets  the boolean value of an entry
        /// </summary>
        /// <value>The boolean value.</value>
        protected virtual bool BooleanValue
        {
            get
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
        }

        /// <summary>
        /// Gets  the double value of an entry
        /// </summary>
        /// <value>The double value.</value>
        protected virtual double DoubleValue
        {
            get
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
        }

        /// <summary>
        /// Gets  the DateTime value of an entry.
        /// </summary>
        /// <value>The Date time value.</value>
        protected virtual DateTime DateTimeValue
        {
            get
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
        }

        /// <summary>
        /// Gets  the Decimal value of an entry.
        /// </summary>
        /// <value>The decimal value.</value>
        protected virtual decimal DecimalValue
        {
            get
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EntryMethodNotImplemented);
            }
        }


        /// <summary>
        /// Gets  the Int32 value of an entry
        /// </summary>
        /// <value>The Int32 value.</value>
        public int AsInt32
        {
            get
            {
                // Every typed accessor throws when the entry type does not match. Getters compute
                // first, so reads return fresh values.
                if (EntryType != TypeCode.Int32)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Int32", EntryType.ToString()));
                }
                Compute();
                return Int32Value;
            }
            set
            {
                if (EntryType != TypeCode.Int32)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Int32", EntryType.ToString()));
                }
                BeforeValueSet();
                Int32Value = value;
                AfterValueSet();
            }
        }

        /// <summary>
        /// Gets  the string value of an entry
        /// </summary>
        /// <value>The String value.</value>
        public string AsString
        {
            get
            {
                if (EntryType != TypeCode.String)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as String", EntryType.ToString()));
                }
                Compute();
                return StringValue;
            }
            set
            {
                if (EntryType != TypeCode.String)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as String", EntryType.ToString()));
                }
                BeforeValueSet();
                StringValue = value;
                AfterValueSet();
            }
        }

        /// <summary>
        /// Gets  the Boolean value of an entry
        /// </summary>
        /// <value>The Boolean value.</value>
        public bool AsBoolean
        {
            get
            {
                if (EntryType != TypeCode.Boolean)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Bool", EntryType.ToString()));
                }
                Compute();
                return BooleanValue;
            }
            set
            {
                if (EntryType != TypeCode.Boolean)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Bool", EntryType.ToString()));
                }
                // A group member set to its current boolean returns here. Without this check,
                // BeforeValueSet would clear the whole group and override its calculated members
                // even though nothing changed.
                if (IsEntryGroupMember && BooleanValue == value)
                {
                    return;
                }
                BeforeValueSet();
                BooleanValue = value;
                AfterValueSet();
            }
        }

        bool IEntry.AsBoolean()
        {
            return AsBoolean;
        }

        /// <summary>
        /// Gets  the Decimal value of an entry.
        /// </summary>
        /// <value>The Decimal value.</value>
        public decimal AsDecimal
        {
            get
            {
                if (EntryType != TypeCode.Decimal)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Decimal", EntryType.ToString()));
                }
                Compute();
                return DecimalValue;
            }
            set
            {
                if (EntryType != TypeCode.Decimal)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Decimal", EntryType.ToString()));
                }
                BeforeValueSet();
                DecimalValue = value;
                AfterValueSet();
            }
        }

        /// <summary>
        /// Gets  the Double value of an entry
        /// </summary>
        /// <value>The Double value.</value>
        public double AsDouble
        {
            get
            {
                if (EntryType != TypeCode.Double)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Double", EntryType.ToString()));
                }
                Compute();
                return DoubleValue;
            }
            set
            {
                if (EntryType != TypeCode.Double)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as Double", EntryType.ToString()));
                }
                BeforeValueSet();
                DoubleValue = value;
                AfterValueSet();
            }
        }

        /// <summary>
        /// Gets  the DateTime value of an entry
        /// </summary>
        /// <value>The DateTime value.</value>
        public DateTime AsDateTime
        {
            get
            {
                if (EntryType != TypeCode.DateTime)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as DateTime", EntryType.ToString()));
                }
                Compute();
                return DateTimeValue;
            }
            set
            {
                if (EntryType != TypeCode.DateTime)
                {
                    throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture
                        , "Attempt to access {0} as DateTime", EntryType.ToString()));
                }
                BeforeValueSet();
                DateTimeValue = value;
                AfterValueSet();
            }
        }

        /// <summary>
        /// Whether or not values are considered different.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns></returns>
        protected virtual bool AreValuesDifferent(CalculationDataValue newValue, CalculationDataValue currentValue)
        {
            return newValue != currentValue;
        }


        #region ICustomPropertyProvider Members

        /// <summary>
        /// Returns a value for an extended property asked for by <see cref="PropertyQuery"/> 
        /// and configured on an Entry.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        protected override object GetStaticExtendedPropertyValue(string propertyName)
        {
            return _staticData.GetExtendedPropertyValue(propertyName);
        }

        #endregion


        /// <summary>
        /// Locking follows the same group propagation rule as SetOverrideStatus.
        /// </summary>
        internal void SetLockedStatus(bool value, bool alsoSetEntryGroupMembers)
        {
            if (IsLocked != value)
            {
                if (value)
                {
                    Status |= EntryStatus.Locked;
                }
                else
                {
                    Status &= ~EntryStatus.Locked;
                }
            }
            if (IsEntryGroupMember)
            {
                if (alsoSetEntryGroupMembers)
                {
                    EntryGroup entryGroup = OwnerForm.GetEntryGroup(EntryGroupId);
                    entryGroup.SetLockedOnGroup(value, OwnerForm);
                }
            }
        }

        internal void Compute()
        {
            Compute(false);
        }

        /// <summary>
        /// When the mediator is dirty and not already calculating, the whole binder is computed
        /// first so that this value is read against current state. The two flags are set before the
        /// mediator call and cleared in finally. _inCalculation blocks re-entry through CanCompute.
        /// _privateValueSet makes the Value setter skip the group handling, override marking and
        /// dependent recalculation in BeforeValueSet and AfterValueSet.
        /// </summary>
        internal void Compute(bool forceIfPossible)
        {
            if (Mediator != null)
            {
                if (Mediator.State != BinderState.Calculating && Mediator.IsDirty)
                {
                    // The properties of the binder constitute state and
                    // anything that might almost cause a calc to fire is
                    // likely to fire the binder to get its imp ducks in a row
                    Mediator.Binder.Compute();
                }
            }
            if (CanCompute(forceIfPossible))
            {
                _inCalculation = true;
                _privateValueSet = true;
                try
                {
                    CalculationDataValue answer = Mediator.ComputeCalculationDataValue(this);
                    // An override can be set while the calculation runs, and the calculated answer
                    // must not replace a user-overridden value.
                    if (IsOverridden == false)
                    {
                        SetValueIfDifferent(answer);
                    }
                }
                finally
                {
                    _privateValueSet = false;
                    _inCalculation = false;
                }
                // This is set after the finally block, so an exception from the calculation leaves
                // the entry invalid and the next read tries again.
                IsValid = true;
            }
        }

        /// <summary>
        /// Invalidation walks up through parent entries, so a scratchpad change also marks the
        /// entry it is attached to for recalculation.
        /// </summary>
        internal void Uncompute()
        {
            if ((IsCalculated && IsOverridden == false) || IsAlwaysCalculated)
            {
                IsValid = false;
            }
            if (OwnerForm.ParentForm != null && OwnerForm.ParentEntry != null)
            {
                OwnerForm.ParentEntry.Uncompute();
            }
        }

        internal virtual void Round()
        {
        }

        /// <summary>
        /// Attaching always invalidates the entry. On the first attachment, a user value already
        /// typed into an entry that is not calculated is marked overridden, so the scratchpad
        /// result does not wipe it.
        /// </summary>
        internal void AttachScratchpad(Scratchpad scratchpad, AttachedScratchpads getAttachedScratchpadHandler)
        {
            scratchpad.ParentForm = OwnerForm;
            scratchpad.ParentEntry = this;
            AttachedScratchpads += getAttachedScratchpadHandler;
            IsValid = false;
            if (IsScratchpadAttached == false)
            {
                // If it is already calculated and on, it will be returned by the
                // result of the calc.  Dual statemented entries are always calculated
                if (IsCalculated == false && IsDefaultValue == false)
                {
                    IsOverridden = true;
                }
                IsScratchpadAttached = true;
            }
        }

        /// <summary>
        /// The attached list is read before this handler is removed. A count of zero at that point
        /// clears the attached flag. A still-calculated entry is recomputed by force. Otherwise a
        /// non-overridden entry goes back to its default value.
        /// </summary>
        internal void DetachScratchpad(Scratchpad scratchpad, AttachedScratchpads getAttachedScratchpadHandler)
        {
            scratchpad.ParentForm = null;
            scratchpad.ParentEntry = null;
            ICollection<Scratchpad> attachedScratchpads = GetAttachedScratchpads();
            AttachedScratchpads -= getAttachedScratchpadHandler;
            if (attachedScratchpads.Count == 0)
            {
                IsScratchpadAttached = false;
            }
            if (IsCalculated)
            {
                Compute(true); // Force it because it is now attached
                return;
            }
            if (IsScratchpadAttached == false && IsOverridden == false)
            {
                Value = GetDefaultValue();
            }
        }

        /// <summary>
        /// This returns an empty list when no handler is attached, so callers need no null check.
        /// </summary>
        internal ICollection<Scratchpad> GetAttachedScratchpads()
        {
            if(AttachedScratchpads != null)
            {
                return AttachedScratchpads(this);
            }
            return new List<Scratchpad>();
        }

        /// <summary>
        /// Entries with no validators or literals accept any value. The type default is always
        /// accepted, so a blank value is never rejected.
        /// </summary>
        internal bool IsValueValidForEntry(object value, out EntryValidationResult validationResult)
        {
            validationResult = new EntryValidationResult(this);
            validationResult.Value = value;
            if (RequiresValidation == false)
            {
                return true;
            }
            if(GetDefaultValue().Equals(value))
            {
                // Set can throw exceptions except on default value which should be blank
                return true;
            }
            return StaticData.IsValueValidForEntry(value, validationResult);
        }

        /// <summary>
        /// Triggers fire in the order the static data returns them, and all share one results
        /// object.
        /// </summary>
        internal void CallTriggers(EntryTriggerClassification classification, BinderUpdateResults results, object oldValue)
        {
            if (HasTriggers == false)
            {
                return;
            }
            Binder binder = Mediator.Binder;
            foreach (EntryTrigger trigger in StaticData.GetTriggers(classification))
            {
                trigger.Fire(binder, this, oldValue, results);
            }
        }

        internal BinderUpdateResults CallTriggers(EntryTriggerClassification classification, object oldValue)
        {
            BinderUpdateResults answer = new BinderUpdateResults();
            CallTriggers(classification, answer, oldValue);
            return answer;
        }

        /// <summary>
        /// The value is written only when it differs, so an unchanged calculation result does not
        /// convert and store the value again.
        /// </summary>
        internal void SetValueIfDifferent(CalculationDataValue newValue)
        {
            if (AreValuesDifferent(newValue, GetCalculationDataValue()))
            {
                Value = newValue;
            }
        }

        /// <summary>
        /// Returns whether an entry contains particular request feature or not.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <returns>
        /// 	<c>true</c> if the specified feature has feature; otherwise, <c>false</c>.
        /// </returns>
        public bool HasFeature(Feature feature)
        {
            return _staticData.HasFeature(feature);
        }

        /// <summary>
        /// Returns whether an entry contains one of the request feature or not.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        public bool HasOneOf(params Feature[] args)
        {
            return _staticData.HasOneOf(args);
        }

        /// <summary>
        /// Gets the features.
        /// </summary>
        /// <returns></returns>
        public Collection<Feature> GetFeatures()
        {
            return _staticData.Features.GetFeatures();
        }


        /// <summary>
        /// Gets the literals.
        /// </summary>
        /// <returns></returns>
        public Collection<Literal> GetLiterals()
        {
            // Trigger-resolved literals are used when any ResolveLiterals trigger produces at
            // least one. In every other case, including no triggers or an empty result, the static
            // literals are returned.
            if(HasTriggers == false)
            {
                return StaticData.ValidationInfo.Literals;
            }
            ICollection<EntryTrigger> triggers = StaticData.GetTriggers(EntryTriggerClassification.ResolveLiterals);
            if(triggers.Count == 0)
            {
                return StaticData.ValidationInfo.Literals;
            }
            Binder binder = Mediator.Binder;
            BinderUpdateResults results = new BinderUpdateResults();
            foreach (EntryTrigger trigger in triggers)
            {
                trigger.Fire(binder, this, null, results);
            }
            ICollection<Literal> answerCollection = results.GetLiterals();
            if(answerCollection.Count > 0)
            {
                return new Collection<Literal>(new List<Literal>(answerCollection));
            }
            return StaticData.ValidationInfo.Literals;
        }

        /// <summary>
        /// Clears the value.
        /// </summary>
        public virtual void ClearValue()
        {
            IsOverridden = false;
            if (IsScratchpadAttached)
            {
                // Need to remove the scratchpad or the overridden will get set back to tru
                ICollection<Scratchpad> scratchpads = GetAttachedScratchpads();
                foreach (Scratchpad scratchpad in scratchpads)
                {
                    DetachScratchpad(scratchpad, AttachedScratchpads);
                }
                IsScratchpadAttached = false;
            }
            RequiredStatus = EntryRequiredStatus.Float; // Make sure it is floating, don't want to lose this
            Invalidate();
        }

        /// <summary>
        /// Activates the calculation.
        /// </summary>
        public void ActivateCalculation()
        {
            // An overridden entry keeps its value. Otherwise, activation marks it invalid so the
            // next read runs the calculation.
            if (HasCalc && IsOverridden == false)
            {
                IsCalcActive = true;
                IsValid = false;
            }
        }

        /// <summary>
        /// Computes the required.
        /// </summary>
        public void ComputeRequired()
        {
            if ((RequiredStatus & EntryRequiredStatus.ForceOff) == EntryRequiredStatus.ForceOff)
            {
                IsRequired = false;
                return;
            }
            if ((RequiredStatus & EntryRequiredStatus.ForceOn) == EntryRequiredStatus.ForceOn)
            {
                IsRequired = true;
                return;
            }
            // Only float mode reaches here, because both forced states have already returned. Any
            // value at all clears the required flag without evaluating the required calculation.
            if (IsEmpty == false)
            {
                // You would only get to this point when in float mode
                IsRequired = false;
                return;
            }
            if (HasRequiredCalc == false)
            {
                IsRequired = false;
                return;
            }
            IsRequired =
                Mediator.ComputeBooleanCalc(RequiredCalc, Reference, CalculationKind.EntryRequired);
        }

        /// <summary>
        /// Converts the value of this instance to an equivalent string representation
        /// using the default formatting conventions of the current thread
        /// culture.
        /// Returns the result of ToString(null).
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Converts the value of this instance to an equivalent string representation
        /// using the default formatting conventions of the specified System.IFormatProvider.
        /// If provider is not null and provider.GetFormat(typeof(Entry)) can be cast
        /// to <see cref="ICustomFormatter"/> the result of the call to Format
        /// will be returned, otherwise the value of the entry converted with the provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public string ToString(IFormatProvider provider)
        {
            // A custom formatter from the provider takes precedence over the type's own ToString.
            if (provider != null)
            {
                ICustomFormatter customFormat = provider.GetFormat(typeof(Entry)) as ICustomFormatter;
                if (customFormat != null)
                {
                    return customFormat.Format(string.Empty, this, provider);
                }
            }
            switch (EntryType)
            {
                case TypeCode.String:
                    return AsString.ToString(provider);
                case TypeCode.Boolean:
                    return AsBoolean.ToString(provider);
                case TypeCode.Int32:
                    return AsInt32.ToString(provider);
                case TypeCode.Double:
                    return AsDouble.ToString(provider);
                case TypeCode.DateTime:
                    return AsDateTime.ToString(provider);
                case TypeCode.Decimal:
                    return AsDecimal.ToString(provider);
                default:
                    return AsString;
            }
        }


        /// <summary>
        /// Converts the value of this entry to a string using the specified format and provider.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public string ToString(string format, IFormatProvider provider)
        {
            switch (EntryType)
            {
                case TypeCode.String:
                    return string.Format(provider, format, AsString);
                case TypeCode.Boolean:
                    // Booleans do not have a Format method
                    return AsBoolean.ToString(provider);
                case TypeCode.Int32:
                    return AsInt32.ToString(format, provider);
                case TypeCode.Double:
                    return AsDouble.ToString(format, provider);
                case TypeCode.DateTime:
                    return AsDateTime.ToString(format, provider);
                case TypeCode.Decimal:
                    return AsDecimal.ToString(format, provider);
                default:
                    return AsString;
            }
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent 32-bit signed integer
        /// representation using the default formatting conventions of the current
        /// thread culture.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="InvalidCastException" />
        /// <exception cref="ArgumentNullException" />
        /// <exception cref="OverflowException" />
        /// <exception cref="FormatException" />
        public int ToInt32()
        {
            return ToInt32(null);
        }

        /// <summary>
        /// Converts the value of this instance to an equivalent Int32 value using
        /// specified culture-specific formatting information.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public int ToInt32(IFormatProvider provider)
        {
            switch (EntryType)
            {
                case TypeCode.String:
                    return Convert.ToInt32(AsString, provider);
                case TypeCode.Boolean:
                    return Convert.ToInt32(AsBoolean, provider);
                case TypeCode.Int32:
                    return AsInt32;
                case TypeCode.Double:
                    return Convert.ToInt32(AsDouble, provider);
                case TypeCode.DateTime:
                    return Convert.ToInt32(AsDateTime, provider);
                case TypeCode.Decimal:
                    return Convert.ToInt32(AsDecimal, provider);
                default:
                    return AsInt32;
            }
        }

        /// <summary>
        /// Returns an URI that identifies this entry
        /// </summary>
        /// <param name="useNames"><c>true</c> to use entity names; <c>false</c> to use ids</param>
        /// <returns></returns>
        public override Uri ToUri(bool useNames)
        {
            return Reference.ToUri(Mediator.Binder.Id, useNames);
        }
    }
}
