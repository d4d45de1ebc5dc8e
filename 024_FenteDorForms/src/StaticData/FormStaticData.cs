/*
 * Holds the static description of one form: its identity, attribute flags, calculation byte arrays
 * and the form's entries, indexed both by normalized name and by id. AddEntryStaticData gives each
 * entry its normalized name and a back-reference to this form, then inserts it into both
 * dictionaries so the name and id lookups return the same objects. The owning ModuleStaticData
 * sets Parent when the form is added to it. Most Is* properties test a single FormAttributes bit
 * in StaticAttributes. GetDescriptor hands the instance to a new FormDescriptor to copy from.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

using FenteDor.Forms.Engine;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.StaticData
{
    [DebuggerDisplay("FormStaticData( Name:{Name} )")]
    public class FormStaticData : StaticDataElement, IEnumerable<EntryStaticData>, IDescribable<FormDescriptor>
    {
        private int _id;
        private string _name;
        private ModuleStaticData _parent;
        /// <summary>
        /// Keys are names already passed through NormalizeCase and compared ordinally, so every
        /// name lookup must normalize its argument the same way or it will miss.
        /// </summary>
        private Dictionary<string, EntryStaticData> _entryList = new Dictionary<string, EntryStaticData>(StringComparer.Ordinal);
        /// <summary>
        /// Second index over the same entry objects, keyed by id; AddEntryStaticData checks this
        /// dictionary, not the name dictionary, to reject a duplicate before inserting into either.
        /// </summary>
        private Dictionary<int, EntryStaticData> _entryIdList = new Dictionary<int, EntryStaticData>();
        private byte[] _calcLoadIf;
        private byte[] _calcExistsIf;
        private FormAttributes _staticAttributes;
        private int _formGroupId;
        private int _pageNumber;
        /// <summary>
        /// Starts as an empty array, so ParentForms reads as zero references rather than null until
        /// a caller assigns it.
        /// </summary>
        private ElementReference[] _parentForms = new ElementReference[0];
        private EntryGroupInfoArray _entryGroups;
        private ElementReference _elementReference;
        private int _minimumStatementRows;
        private int _statementLineCount;
        private string _referenceEntryName;
        /// <summary>
        /// Starts empty, and the getter also turns a later null assignment back into an empty
        /// string.
        /// </summary>
        private string _scratchpadResultEntryName = String.Empty;

        #region Constructors

        public FormStaticData( string name, int id )
        {
            // Stored normalized so it matches the keys ModuleStaticData uses when it files this
            // form by Name.
            _name = NormalizeCase( name );
            _id = id;
        }

        #endregion
        #region Public Properties

        #region Basic Info

        public string Name
        {
            get { return _name; }
        }

        public int Id
        {
            get { return _id; }
        }

        public ModuleStaticData Parent
        {
            get { return _parent; }

            /// <devdoc>
            ///     Set the link back to the module that we're a member of.
            ///     This is only be called on by ModuleStaticData when it is added to the collection
            /// </devdoc>
            set { _parent = value; }
        }

        public int EntryCount
        {
            get { return _entryList.Count; }
        }

        public byte[] LoadIfCalc
        {
            get
            {
                // Lazily replaces null with a zero-length array, so callers can read Length or
                // iterate without a null check; a setter call with null is undone on the next get.
                if (_calcLoadIf == null) 
                {
                    _calcLoadIf = new byte[ 0 ];
                }

                return _calcLoadIf; 
            }
            
            set { _calcLoadIf = value; }
        }

        public byte[] ExistsIfCalc
        {
            get
            {
                if (_calcExistsIf == null)
                {
                    _calcExistsIf = new byte[ 0 ];
                }

                return _calcExistsIf;
            }

            set { _calcExistsIf = value; }
        }

        public FormAttributes StaticAttributes
        {
            get { return _staticAttributes; }

            set { _staticAttributes = value; }
        }

        public bool IsScratchpad
        {
            get { return (_staticAttributes & FormAttributes.Scratchpad) == FormAttributes.Scratchpad; }
        }

        public bool IsSpawnable
        {
            get { return (_staticAttributes & FormAttributes.Spawnable) == FormAttributes.Spawnable; }
        }

        public bool IsStatement
        {
            get { return (_staticAttributes & FormAttributes.Statement) == FormAttributes.Statement; }
        }

        public bool IsSummary
        {
            get { return (_staticAttributes & FormAttributes.Summary) == FormAttributes.Summary; }
        }

        public bool IsSupporting
        {
            get { return (_staticAttributes & FormAttributes.Supporting) == FormAttributes.Supporting; }
        }

        public bool IsWorksheet
        {
            get { return (_staticAttributes & FormAttributes.Worksheet) == FormAttributes.Worksheet; }
        }

        public bool IsInternal
        {
            get { return ( _staticAttributes & FormAttributes.Internal ) == FormAttributes.Internal; }
        }

        public bool IsSerializationAllowed
        {
            get 
            {
                // Inverted flag: serialization is allowed unless the SerializationNotAllowed bit
                // is set, so the default attribute value of zero allows it.
                return !((_staticAttributes & FormAttributes.SerializationNotAllowed) == FormAttributes.SerializationNotAllowed);
            }
        }

        public bool IsRemovable
        {
            get { return ( _staticAttributes & FormAttributes.Removable ) == FormAttributes.Removable; }
        }

        public bool IsLinkableOnly
        {
            get { return ( _staticAttributes & FormAttributes.LinkableOnly ) == FormAttributes.LinkableOnly; }
        }

        public bool IsForeignParentsAllowed
        {
            get { return ( _staticAttributes & FormAttributes.ForeignParentsAllowed ) == FormAttributes.ForeignParentsAllowed; }
        }

		public bool IsEfileable
		{
            get
            {
                // Reads the extended property as a string and trims it; the form counts as
                // e-fileable only when something other than whitespace remains, e.g. "  " gives
                // false and " X " gives true. The cast and Trim call expect the property to hold a
                // non-null string.
                String HeaderValue = (String) this.GetExtendedPropertyValue("EfileHeader");
                HeaderValue = HeaderValue.Trim();

                if (HeaderValue != string.Empty)
                    return true;

                return false;
            }
        }

        /// <devdoc>
        /// Get/Set the static FormGroup ID property for Data Entry Grids
        /// </devdoc>
        public int FormGroupId
        {
            get { return _formGroupId; }
            set { _formGroupId = value; }
        }

        /// <devdoc>
        /// Get/Set the static pagenumber property for this form for form listings 
        /// </devdoc>
        public int PageNumber
        {
            get { return _pageNumber; }

            set { _pageNumber = value; }
        }

        public ElementReference[] ParentForms
        {
            get { return _parentForms; }

            set { _parentForms = value; }
        }

        /// <devdoc>
        /// Get/Set the entry groups of this form
        /// </devdoc>
        public EntryGroupInfoArray EntryGroups
        {
            get { return _entryGroups; }
            set { _entryGroups = value; }
        }

        public ElementReference Reference
        {
            get { return _elementReference; }
            set { _elementReference = value; }
        }

        /// <summary>
        /// Gets or sets the minimum number of rows to display in lines on the UI.
        /// </summary>
        public int MinimumStatementRows
        {
            get { return _minimumStatementRows; }
            set { _minimumStatementRows = value; }
        }

        public int StatementColumnCount
        {
            get  {
                // A statement form reports one column per entry, e.g. 6 entries give 6 columns;
                // any other form reports 0 whatever its entry count.
                return IsStatement ? EntryCount : 0;
            }
        }

        /// <summary>
        /// Indicates the entry in the form for which all the entries in a given column of the statement
        /// are clones.
        /// </summary>
        public string ReferenceEntryName
        {
            get { return _referenceEntryName; }
            set { _referenceEntryName = value; }
        }

        /// <summary>
        /// Gets or sets the line count of the statement.
        /// </summary>
        public int StatementLineCount
        {
            get { return _statementLineCount; }
            set { _statementLineCount = value; }
        }

        /// <summary>
        /// Gets or sets the name of the entry which holds the result of a scratchpad form.
        /// </summary>
        public string ScratchpadResultEntryName
        {
            get 
            {
                // Same null-to-empty normalization as the calc properties, so readers never
                // receive null.
                if (_scratchpadResultEntryName == null)
                {
                    _scratchpadResultEntryName = string.Empty; 
                }

                return _scratchpadResultEntryName; 
            }

            set { _scratchpadResultEntryName = value; }
        }

        private DefaultViewInfo _defaultView = new DefaultViewInfo();

        public DefaultViewInfo DefaultView
        {
            get{ return _defaultView; }
        }

        #endregion

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Add a populated EntryStaticData information object.
        /// This is intended to be called from the deserializer and not from anything else.
        /// </summary>
        public void AddEntryStaticData( string name, EntryStaticData staticData )
        {
            // Only the id is checked up front; a duplicate name is caught by the name dictionary's
            // own Add, which throws ArgumentException after Name and Parent have already been
            // assigned on the entry.
            if ( _entryIdList.ContainsKey( staticData.Id ) )
            {
                throw new ArgumentException( "The Form already contains static data the entry passed in " );
            }

            // The entry is renamed to the normalized form before being stored, so its Name
            // property and its dictionary key always agree.
            staticData.Name = NormalizeCase( name );
            staticData.Parent = this;
            _entryList.Add( staticData.Name, staticData );
            _entryIdList.Add( staticData.Id, staticData );
        }

        /// <summary>
        /// Finds a member information object by name
        /// </summary>
        /// <param name="name">the name of the member to look for</param>
        /// <returns>the information object for the member, null if it could not be found.</returns>
        public EntryStaticData GetEntryStaticData( string name )
        {
            // Normalizes the argument the same way AddEntryStaticData normalized the stored key,
            // so callers can pass the name in any casing that NormalizeCase maps to the stored
            // one.
            name = NormalizeCase( name );

            EntryStaticData esd = null;

            if ( _entryList.TryGetValue( name, out esd ) )
            {
                return esd;
            }

            return null;
        }

        public EntryStaticData GetEntryStaticData( int id )
        {
            EntryStaticData esd = null;

            if ( _entryIdList.TryGetValue( id, out esd ) )
            {
                return esd;
            }

            return null;
        }

        /// <summary>
        /// Linear scan over every entry comparing one extended property; returns an empty list,
        /// never null, when nothing matches.
        /// </summary>
        public ICollection<EntryStaticData> GetEntryStaticData ( string attributeName, object attributeValue )
        {
            Object val = null;
            List<EntryStaticData> matchingEntries = new List<EntryStaticData>();


            foreach ( EntryStaticData ed in this )
            {
                val = ed.GetExtendedPropertyValue(attributeName);
                // Equals is called on attributeValue, so it must not be null; comparison follows
                // the runtime type's Equals, so a boxed int 1 does not match a stored long 1.
                if ( attributeValue.Equals(val) )
                {
                    matchingEntries.Add(ed);
                }
            }

            return matchingEntries;
        }

        #region Overrides

        /// <summary>
        /// Non-generic enumerator backing foreach over this form; order follows the name
        /// dictionary's Values, which is not guaranteed to be insertion order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach ( EntryStaticData esd in _entryList.Values )
            {
                yield return esd;
            }
        }

        #endregion

        /// <summary>
        /// Generic counterpart over the same values, used when the form is consumed as
        /// IEnumerable&lt;EntryStaticData&gt;, for example by the loader's validation pass.
        /// </summary>
        IEnumerator<EntryStaticData> IEnumerable<EntryStaticData>.GetEnumerator()
        {
            foreach (EntryStaticData esd in _entryList.Values)
            {
                yield return esd;
            }
        }

        /// <summary>
        /// Creates a FormDescriptor using information in this instance.
        /// </summary>
        public FormDescriptor GetDescriptor()
        {
            FormDescriptor desc = new FormDescriptor();
            desc.PopulateFrom(this);

            return desc;
        }

        #endregion
    }

}
