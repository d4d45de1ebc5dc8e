/*
 * Holds the static description of one form entry: its id and TypeCode, fixed at construction, plus
 * settable metadata such as name, group membership, maximum length, calculation byte arrays, cross
 * references, validation settings, masks, features and triggers. Most boolean options are single
 * bits in one EntryAttributes value, and each property tests or sets its bit without touching the
 * others. Validation and literal checks are delegated to the ValidationInfo object, which the
 * setter keeps non-null. Triggers are grouped by classification in a multi-map created on the
 * first AddTrigger, and the trigger getters return new lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenteDor.Forms.Core.DataValidation;
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;
using Wintellect.PowerCollections;

namespace FenteDor.Forms.StaticData
{
    [System.Diagnostics.DebuggerDisplay("EntryStaticData( Name:{Name} )")]
    public class EntryStaticData : StaticDataElement
    {

        /// <summary>
        /// Parsed once, when the class is first initialized, and shared by all entries.
        /// </summary>
        public static readonly MaskSpecification DefaultStringMask = MaskSpecification.Parse(@"*{o!}");
        public static readonly MaskSpecification DefaultNumericMask = MaskSpecification.Parse(@"9{o!}");
        public static readonly MaskSpecification DefaultBooleanMask = MaskSpecification.Parse(@"X");

        #region Fields

        /// <summary>
        /// Group id that means no group. IsEntryGroupMember is true for any other value, for
        /// example 3, and false for 0.
        /// </summary>
        private const int DefaultEntryGroupId = 0;

        private int _id;
        private FormStaticData _parent;
        private TypeCode _entryType;

        /// <summary>
        /// The three reference arrays start empty rather than null, and they stay non-null unless a
        /// setter assigns null.
        /// </summary>
        private ElementReference[] _entriesReferenced = new ElementReference[0];
        private ElementReference[] _formsReferenced = new ElementReference[0];
        private ElementReference[] _statementsReferenced = new ElementReference[0];
        private ElementReferenceCollection _dependentEntries = new ElementReferenceCollection();
        /// <summary>
        /// Both calc arrays stay null until set. Their getters swap null for an empty array, so
        /// readers always get an array.
        /// </summary>
        private byte[] _entryCalc;
        private byte[] _entryRequiredCalc;
        private EntryAttributes _attributes;
        private ElementReference _elementReference;
        private int _entryGroupId;
        private string _entryName;
        private int _maxLength;
        /// <summary>
        /// Null until the first AddTrigger; every trigger member treats null as no triggers.
        /// </summary>
        private MultiDictionary<EntryTriggerClassification, EntryTrigger> _triggers;
        private bool _isDefaultForGroup;
        private bool _isVisibleOnDefaultView;
        private ValidationInfo _validationInfo = new ValidationInfo();
        /// <summary>
        /// Starts with MaskSpecification.Default as its only element. MaskSpecifications exposes
        /// this list itself, so items added through it change this entry.
        /// </summary>
        private List<MaskSpecification> _maskSpecifications = new List<MaskSpecification> { MaskSpecification.Default };

        #endregion

        private Features _features = new Features(); // not a "features" but an architectural container for "features"

        #region Constructor

        /// <summary>
        /// Only id and type are set here, and neither has a setter afterwards. Attributes starts
        /// with no bits set, EntryGroupId is 0, and Parent, Name and Reference keep their defaults
        /// until assigned.
        /// </summary>
        public EntryStaticData(int entryId, TypeCode entryType)
        {
            _id = entryId;
            _entryType = entryType;
        }

        #endregion

        #region Properties

        public int Id
        {
            get { return _id; }
        }

        public int EntryGroupId
        {
            get { return _entryGroupId; }
            set { _entryGroupId = value; }
        }

        public bool IsEntryGroupMember
        {
            get { return EntryGroupId != DefaultEntryGroupId; }
        }

        public bool IsDefaultForGroup
        {
            get { return _isDefaultForGroup; }
            set { _isDefaultForGroup = value; }
        }

        /// <summary>
        /// True for the eight integer TypeCodes plus Single, Double and Decimal. Char, Boolean,
        /// String, DateTime, Object, DBNull and Empty all fall to default and give false.
        /// </summary>
        public bool IsNumeric
        {
            get
            {
                switch (_entryType)
                {
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                    case TypeCode.Single:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public FormStaticData Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public TypeCode EntryType
        {
            get { return _entryType; }
        }

        /// <summary>
        /// Setting null is accepted, and the next read stores and returns an empty array. Whether
        /// the entry counts as calculated comes from the HasCalc flag, not from this array's
        /// length.
        /// </summary>
        public byte[] Calc
        {
            get
            {
                if (_entryCalc == null)
                {
                    _entryCalc = new byte[0];
                }

                return _entryCalc;
            }
            set { _entryCalc = value; }
        }

        /// <summary>
        /// Same null-to-empty rule as Calc; HasRequiredCalc is the matching flag.
        /// </summary>
        public byte[] RequiredCalc
        {
            get
            {
                if (_entryRequiredCalc == null)
                {
                    _entryRequiredCalc = new byte[0];
                }

                return _entryRequiredCalc;
            }
            set { _entryRequiredCalc = value; }
        }

        public EntryAttributes Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        /// <summary>
        /// Tests and sets one bit of _attributes; the other flag properties below follow the same
        /// pattern. For example, with CalculationExists and CarryForward set, assigning false here
        /// clears only CalculationExists and leaves IsCarryForward true. Assigning true again is
        /// harmless, since OR keeps a bit that is already set.
        /// </summary>
        public bool HasCalc
        {
            get { return (_attributes & EntryAttributes.CalculationExists) == EntryAttributes.CalculationExists; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.CalculationExists;
                }
                else
                {
                    _attributes &= ~EntryAttributes.CalculationExists;
                }
            }
        }

        public bool HasRequiredCalc
        {
            get { return (_attributes & EntryAttributes.RequiredCalculationExists) == EntryAttributes.RequiredCalculationExists; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.RequiredCalculationExists;
                }
                else
                {
                    _attributes &= ~EntryAttributes.RequiredCalculationExists;
                }
            }
        }

        /// <summary>
        /// Counts the list returned by ValidationInfo.GetValidators. ValidationInfo is never null,
        /// because its field starts with an instance and its setter replaces null.
        /// </summary>
        public bool HasValidators
        {
            get { return ValidationInfo.GetValidators().Count > 0; }
        }

        public bool IsAlwaysCalculated
        {
            get { return (_attributes & EntryAttributes.AlwaysCalculated) == EntryAttributes.AlwaysCalculated; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.AlwaysCalculated;
                }
                else
                {
                    _attributes &= ~EntryAttributes.AlwaysCalculated;
                }
            }
        }

        public bool IsCarryForward
        {
            get { return (_attributes & EntryAttributes.CarryForward) == EntryAttributes.CarryForward; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.CarryForward;
                }
                else
                {
                    _attributes &= ~EntryAttributes.CarryForward;
                }
            }
        }

        public bool CalculationUsesUncalcFunction
        {
            get { return (_attributes & EntryAttributes.ContainsUncalc) == EntryAttributes.ContainsUncalc; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.ContainsUncalc;
                }
                else
                {
                    _attributes &= ~EntryAttributes.ContainsUncalc;
                }
            }
        }

        public bool IsSpawnable
        {
            get { return (_attributes & EntryAttributes.Spawnable) == EntryAttributes.Spawnable; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.Spawnable;
                }
                else
                {
                    _attributes &= ~EntryAttributes.Spawnable;
                }
            }
        }

        public bool IsScratchpadAllowed
        {
            get { return (_attributes & EntryAttributes.ScratchpadAllowed) == EntryAttributes.ScratchpadAllowed; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.ScratchpadAllowed;
                }
                else
                {
                    _attributes &= ~EntryAttributes.ScratchpadAllowed;
                }
            }
        }

        public bool UserEditNotAllowed
        {
            get { return (_attributes & EntryAttributes.UserEditNotAllowed) == EntryAttributes.UserEditNotAllowed; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.UserEditNotAllowed;
                }
                else
                {
                    _attributes &= ~EntryAttributes.UserEditNotAllowed;
                }
            }
        }

        public bool IgnoreMaxLength
        {
            get { return (_attributes & EntryAttributes.IgnoreMaxLength) == EntryAttributes.IgnoreMaxLength; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.IgnoreMaxLength;
                }
                else
                {
                    _attributes &= ~EntryAttributes.IgnoreMaxLength;
                }
            }
        }

        /// <summary>
        /// A plain field, not an attribute bit, so assigning Attributes does not change it;
        /// IsDefaultForGroup works the same way.
        /// </summary>
        public bool IsVisibleOnDefaultView
        {
            get { return _isVisibleOnDefaultView; }
            set { _isVisibleOnDefaultView = value; }
        }

        public bool ActivateCalculationOnLoad
        {
            get { return (_attributes & EntryAttributes.ActivateCalculationOnLoad) == EntryAttributes.ActivateCalculationOnLoad; }
            set
            {
                if (value)
                {
                    _attributes |= EntryAttributes.ActivateCalculationOnLoad;
                }
                else
                {
                    _attributes &= ~EntryAttributes.ActivateCalculationOnLoad;
                }
            }
        }

        public ElementReference Reference
        {
            get { return _elementReference; }
            set { _elementReference = value; }
        }

        public string Name
        {
            get { return _entryName; }
            set { _entryName = value; }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        /// <summary>
        /// The array is returned and stored as is, so changes a caller makes to its elements are
        /// seen by this entry. The same holds for FormsReferenced and StatementsReferenced.
        /// </summary>
        public ElementReference[] EntriesReferenced
        {
            get { return _entriesReferenced; }
            set { _entriesReferenced = value; }
        }

        public ElementReference[] FormsReferenced
        {
            get { return _formsReferenced; }
            set { _formsReferenced = value; }
        }

        public ElementReference[] StatementsReferenced
        {
            get { return _statementsReferenced; }
            set { _statementsReferenced = value; }
        }

        /// <summary>
        /// There is no setter, but the collection itself is returned, so changes callers make to it
        /// belong to this entry.
        /// </summary>
        public ElementReferenceCollection DependentEntries
        {
            get { return _dependentEntries; }
        }

        /// <summary>
        /// False until AddTrigger has run at least once.
        /// </summary>
        public bool HasTriggers
        {
            get { return _triggers != null && _triggers.Count > 0; }
        }

        /// <summary>
        /// Reads the Rounded bit of the classification held by ValidationInfo, not a bit of
        /// Attributes.
        /// </summary>
        public bool IsRoundingRequired
        {
            get
            {
                return (ValidationInfo.Classification & ElementClassification.Rounded) == ElementClassification.Rounded;
            }
        }

        public ValidationInfo ValidationInfo
        {
            get { return _validationInfo; }
            // Null is turned into a fresh ValidationInfo, so the delegating members can always
            // call into it.
            set { _validationInfo = value ?? new ValidationInfo(); }
        }

        public System.Collections.Generic.ICollection<MaskSpecification> MaskSpecifications
        {
            get { return _maskSpecifications; }
        }

        public bool HasLiterals
        {
            get { return ValidationInfo.Literals.Count > 0; }
        }

        public Features Features
        {
            get { return _features; }
            set { _features = value; }
        }

        #endregion

        #region Methods

        private bool MatchesLiteral(object value)
        {
            return ValidationInfo.MatchesLiteral(value);
        }

        /// <summary>
        /// Delegates to ValidationInfo and passes validationResult through unchanged.
        /// </summary>
        internal bool IsValueValidForEntry(Object value, ValidationResult validationResult)
        {
            return ValidationInfo.IsValueValid(value, validationResult);
        }

        #region Feature Methods

        /// <summary>
        /// Features has a setter, so features added here go to whichever container it holds now.
        /// Replacing Features afterwards drops them from this entry.
        /// </summary>
        public void AddFeature(Feature feature)
        {
            _features.Add(feature);
        }

        public bool HasFeature(Feature feature)
        {
            return _features.Contains(feature);
        }

        /// <summary>
        /// Passes the params array to Features.Contains, which decides how several features are
        /// matched.
        /// </summary>
        public bool HasOneOf(params Feature[] args)
        {
            return _features.Contains(args);
        }

        /// <summary>
        /// Creates the map on first use, then files the trigger under its Classficiation. Duplicate
        /// values are off, so adding an equal trigger twice under one classification keeps one
        /// copy.
        /// </summary>
        public void AddTrigger(EntryTrigger trigger)
        {
            if(_triggers == null)
            {
                _triggers = new MultiDictionary<EntryTriggerClassification, EntryTrigger>(false); 
            }
            _triggers.Add(trigger.Classficiation, trigger);
        }

        public Collection<Feature> GetFeatures()
        {
            return Features.GetFeatures();
        }

        /// <summary>
        /// Returns a new list with every trigger of every classification, so callers may change it
        /// freely.
        /// </summary>
        public ICollection<EntryTrigger> GetTriggers()
        {
            if(_triggers == null)
            {
                return new List<EntryTrigger>();
            }
            return new List<EntryTrigger>(_triggers.Values);

        }

        /// <summary>
        /// ContainsKey is checked first, so a missing classification and a null map both give a new
        /// empty list.
        /// </summary>
        public ICollection<EntryTrigger> GetTriggers(EntryTriggerClassification classification)
        {
            if(_triggers != null && _triggers.ContainsKey(classification))
            {
                return new List<EntryTrigger>(_triggers[classification]);
            }
            return new List<EntryTrigger>();
        }

        #endregion

        #endregion
    }
}
