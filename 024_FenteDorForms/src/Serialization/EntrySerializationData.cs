/*
 * Captures one entry's name, copy, status flags, type and value, taken from a live entry, from
 * static definitions or from explicit arguments, and later writes it back into a binder.
 * UpdateEntry finds the form and entry by name and copy and restores the overridden flag. It then
 * skips always-calculated entries that are not overridden, disables self-override for locked
 * entries, assigns the value and finally calls the DoAfterEntryUpdate hook.
 */
using System;
using System.Diagnostics;

using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Serialization
{
    /// <summary>
    /// Represents a snapshot of a form entry's state as of its serialization moment
    /// in the context of a <see cref="Binder"/> instance.
    /// </summary>
    [DebuggerDisplay( "EntrySerializationData(Form:{FormName} Copy:{FormCopy} Entry:{EntryName}({EntryCopy}) Value:{EntryValue}) " )]
    public class EntrySerializationData : ElementSerializationData
    {
        #region Fields

        private int _formLoadId;
        private string _entryName;
        private int _entryId;
        private int _entryCopy;
        /// <summary>
        /// Defaults to SelfOverrideEnabled, which UpdateEntry treats as not locked; each
        /// constructor then sets the status explicitly.
        /// </summary>
        private EntryStatus _status = EntryStatus.SelfOverrideEnabled;
        private TypeCode _entryType;
        private object _entryValue;
        /// <summary>
        /// No constructor sets this, so it stays false unless assigned; BinderSerializationData
        /// skips entries whose flag is true when applying entry data.
        /// </summary>
        private bool _carryForwardOnly;

        #endregion

        #region Constructors

        /// <summary>
        /// This overload leaves the entry id at 0, and entries are later matched by name and copy,
        /// not by id.
        /// </summary>
        public EntrySerializationData(string moduleName, string formName, int formCopy, string entryName, int entryCopy, EntryStatus status, TypeCode type, object value)
            : base(moduleName, formName, formCopy)
        {
            _entryName = entryName;
            _entryCopy = entryCopy;
            _status = status;
            _entryType = type;
            _entryValue = value;
        }

        protected internal EntrySerializationData( Module module, Form form, Entry entry )
            : base( module, form )
        {
            if ( entry == null ) throw new ArgumentNullException( "entry" );
            _entryName = entry.Name;
            _entryId = entry.Id;
            _entryCopy = entry.Copy;
            _status = entry.Status;
            _entryType = entry.EntryType;
            _entryValue = entry.Value;
        }

        // used by binder to cache output entries
        protected internal EntrySerializationData(ModuleStaticData module, FormStaticData form, int formCopy, EntryStaticData entry, int entryCopy, object entryValue)
            : base(module, form, formCopy)
        {
            if (entry == null) throw new ArgumentNullException("entry");
            _entryName = entry.Name;
            _entryId = entry.Id;
            _entryCopy = entryCopy;
            // Static definitions carry no runtime status, so the default SelfOverrideEnabled
            // status is stored.
            _status = EntryStatus.SelfOverrideEnabled; //setting to default
            _entryType = entry.EntryType;
            _entryValue = entryValue;
        }

        #endregion

        #region Properties

        internal int FormLoadId
        {
            get { return _formLoadId; }
            set { _formLoadId = value; }
        }

        public string EntryName
        {
            get { return _entryName; }
            set { _entryName = value; }
        }

        public int EntryId
        {
            get { return _entryId; }
            protected set { _entryId = value; }
        }

        public int EntryCopy
        {
            get { return _entryCopy; }
            set { _entryCopy = value; }
        }

        public EntryStatus Status
        {
            get { return _status; }
        }

        public TypeCode EntryType
        {
            get { return _entryType; }
        }

        public object EntryValue
        {
            get { return _entryValue; }
            set { _entryValue = value; }
        }

        public bool CarryForwardOnly
        {
            get { return _carryForwardOnly; }
            set { _carryForwardOnly = value; }
        }

        #endregion

        #region Methods

        public Entry GetEntry( Binder binder )
        {
            Form form = GetForm( binder );
            if ( form == null )
                throw new EngineException( "Failed to find form {0}({1}) in the binder.", this.FormName, this.FormCopy );

            // A missing form raises EngineException, whereas a null entry returned here is
            // tolerated by UpdateEntry, which only traces it.
            return form.GetEntry( EntryName, EntryCopy );
        }

        /// <summary>
        /// Empty by default; derived classes override it to act after the value has been written.
        /// </summary>
        public virtual void DoAfterEntryUpdate( Binder binder, Entry entry )
        {
        }

        public void UpdateEntry( Binder binder, Entry entry )
        {
            // Skipping with a trace instead of throwing lets deserialization continue, and
            // DoAfterEntryUpdate is not called.
            if ( entry == null )
            {
                Trace.WriteLine( "Null entry found during binder deserialization" );
                return;
            }
        
            // reset the overridden status
            if ( ( this.Status & EntryStatus.IsOverridden ) == EntryStatus.IsOverridden )
                entry.IsOverridden = true;

            // The overridden flag is restored first because this test depends on it: an
            // always-calculated entry keeps its computed value unless the saved status marked it
            // as overridden.
            if ( entry.IsAlwaysCalculated && !entry.IsOverridden ) return;

            // If the self override status isn't enabled we know it is locked so turn off override temporarily
            // to force a value update.
            if ( ( this.Status & EntryStatus.SelfOverrideEnabled ) != EntryStatus.SelfOverrideEnabled )
                entry.IsSelfOverrideEnabled = false;

            // set and force a recalc
            entry.Value = EntryValue;

            // This is reached only when the value was assigned, so subclasses get the hook just
            // for entries that were actually updated.
            DoAfterEntryUpdate( binder, entry );
        }

        public void UpdateEntry( Binder binder )
        {
            UpdateEntry( binder, GetEntry( binder ) );
        }

        #endregion
    }
}
