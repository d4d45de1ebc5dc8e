/*
 * Records how one entry's required status was overridden, so it can be written out and later put
 * back onto the live Entry. A record comes either from saved-data strings, with a feature number,
 * or from a live entry, with its id as EntryNumber. Restoring goes through GetEntry, which finds
 * the form via the base class's GetForm and then the entry by name and copy. UpdateEntry then
 * copies RequiredStatus across and unpacks the XSDOverridden flag.
 */
using System;

using System.Diagnostics.CodeAnalysis;

using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;
using System.Diagnostics;

namespace FenteDor.Forms.Serialization
{
    /// <summary>
    /// Serialization Data for restoring Entry.OverrideInfo
    /// </summary>
    [DebuggerDisplay("OverrideSerializationData(Form:{FormName} Copy:{FormCopy} Entry:{EntryName} RequiredStatus:{RequiredStatus} ")]
    public class OverrideSerializationData : ElementSerializationData
    {
        /// <summary>
        /// Used when reading saved data: only a name and copy identify the entry, so EntryNumber
        /// stays zero here.
        /// </summary>
        public OverrideSerializationData(string moduleName, string formName, int formCopy, string entryName, int entryCopy, int feature, EntryRequiredStatus requiredStatus)
            : base(moduleName, formName, formCopy)
        {
            _entryName = entryName;
            _entryCopy = entryCopy;
            _feature = feature;
            _requiredStatus = requiredStatus;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverrideSerializationData"/> class.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="form">The form.</param>
        /// <param name="entry">The entry.</param>
        public OverrideSerializationData(Module module, Form form, Entry entry)
            : base(module, form)
        {
            // The null check runs only after the base constructor has already used module and
            // form. Feature is not set by this constructor and stays zero.
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }
            this._entryName = entry.Name;
            this._entryNumber = entry.Id;
            this._entryCopy = entry.Copy;
            this._requiredStatus = entry.RequiredStatus;
        }
        #region Internal Properties

        /// <summary>
        /// Read and written only through this property; nothing in this class uses the value.
        /// </summary>
        internal int FormLoadId
        {
            get
            { return _formLoadId; }
            set
            {
                _formLoadId = value;
            }
        }

        #endregion

        #region Private Fields

        private int _formLoadId;
        private string _entryName;
        private int _entryNumber;
        private int _entryCopy;

        /// <summary>
        /// Only the string constructor or the setter gives this a value.
        /// </summary>
        private int _feature;
        private EntryRequiredStatus _requiredStatus;

        #endregion

        #region Public Properties

        public string EntryName
        { get { return _entryName; } set { _entryName = value; } }

        public int EntryNumber
        { get { return _entryNumber; } set { _entryNumber = value; } }

        public int EntryCopy
        { get { return _entryCopy; } set { _entryCopy = value; } }

        public int Feature
        { get { return _feature; } set { _feature = value; } }

        public EntryRequiredStatus RequiredStatus
        { 
            get { return _requiredStatus; }
            set { _requiredStatus = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The lookup uses EntryName and EntryCopy only; EntryNumber plays no part. It relies on
        /// the base GetForm finding the form.
        /// </summary>
        public Entry GetEntry(Binder binder)
        {
            Form frm = this.GetForm(binder);
            return frm.GetEntry(this.EntryName, this.EntryCopy);
        }

        /// <summary>
        /// Updates the entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <remarks>Used to restore an entry that was overridden.</remarks>
        public virtual void UpdateEntry(Entry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }
            entry.RequiredStatus = this.RequiredStatus;
            // XSDOverridden travels inside RequiredStatus but is not left there. When present, it
            // becomes IsOverridden = true with self-override disabled and is stripped from the
            // stored status. For example, a saved value of S | XSDOverridden leaves the entry with
            // just S. Without the flag, IsOverridden and IsSelfOverrideEnabled keep whatever they
            // were.
            if ((entry.RequiredStatus & EntryRequiredStatus.XSDOverridden) == EntryRequiredStatus.XSDOverridden)
            {
                entry.IsOverridden = true;
                entry.IsSelfOverrideEnabled = false;
                entry.RequiredStatus = entry.RequiredStatus & ~EntryRequiredStatus.XSDOverridden;
            }
        }

        /// <summary>
        /// Updates the entry. Binder findss the entry 
        /// </summary>
        /// <param name="binder">The binder.</param>
        /// <remarks>USed to restore an overridden entry.</remarks>
        public void UpdateEntry(Binder binder)
        {
            // Convenience overload. If the binder lookup yields a null entry, the other overload
            // raises ArgumentNullException.
            UpdateEntry(GetEntry(binder));
        }

        #endregion

    }
}
