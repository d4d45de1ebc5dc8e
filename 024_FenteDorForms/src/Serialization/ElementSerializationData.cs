namespace FenteDor.Forms.Serialization
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using FenteDor.Forms.Engine;
    using FenteDor.Forms.StaticData;

    /// <summary>
    /// Base class for the serialization data of an element that resides on a form.
    /// </summary>
    public abstract class ElementSerializationData
    {
        /// <summary>
        /// Protected construtor allowing the module, form and entry 
        /// serialization inforamtion to be set.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="formName"></param>
        /// <param name="formCopy"></param>
        protected ElementSerializationData(string moduleName, string formName,int formCopy)
        {
            _moduleName = moduleName;
            _formName = formName;
            _formCopy = formCopy;
        }

        /// <summary>
        /// Protected construct that extracts information from the instance tax forms.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="form"></param>
        protected ElementSerializationData(Module module, Form form)
        {
            // Ids are only filled from live or static objects; the name-based constructor leaves
            // ModuleId and FormId at zero.
            _moduleName = module.Name;
            _moduleId = module.Id;
            _formName = form.Name;
            _formId = form.Id;
            _formCopy = form.Copy;
        }

        protected ElementSerializationData(ModuleStaticData module, FormStaticData form, int formCopy)
        {
            _moduleName = module.Name;
            _moduleId = module.Id;
            _formName = form.Name;
            _formId = form.Id;
            _formCopy = formCopy;
        }

        #region Public Properties

        /// <summary>
        /// Gets the name of the module where the element resides.
        /// </summary>
        public string ModuleName { get { return _moduleName; } }

        /// <summary>
        /// Gets the ID of the module where the element resides.
        /// </summary>
        public int ModuleId { get { return _moduleId; } }

        /// <summary>
        /// Gets the name of the form where the element resides.
        /// </summary>
        public string FormName { get { return _formName; } }

        /// <summary>
        /// Gets the ID of the form where the element resides.
        /// </summary>
        public int FormId { get { return _formId; } set { _formId = value; } }

        /// <summary>
        /// Gets the copy number of the form where the element resides.
        /// </summary>
        public int FormCopy { get { return _formCopy; } set { _formCopy = value; } }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Determins if the a form referenced by the instance data is loaded.
        /// </summary>
        /// <param name="binder"></param>
        protected bool GetIsFormLoaded(Binder binder)
        {
            if (binder == null)
                throw new ArgumentNullException("binder");
            // A form counts as loaded when the binder returns a non-null form for this module
            // name, form name and copy.
            return (GetForm(binder) != null);
        }

        /// <summary>
        /// Gets a reference to a form that is referenced in the instance data.  This method will
        /// return null if the form is not loaded.
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        protected Form GetForm(Binder binder)
        {
            if (binder == null)
                throw new ArgumentNullException("binder");

            return binder.GetForm(ModuleName, FormName, FormCopy);
        }

        #endregion


        /// <summary>
        /// Gets a string representation of the form name and copy.
        /// </summary>
        /// <returns></returns>
        internal string GetFormKey()
        {
            // Example: form "W2" copy 3 gives "W2.3"; module name is not part of the key.
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", FormName, FormCopy);
        }

        #region Private Data
        private string _moduleName;
        private int _moduleId;
        private int _formId;
        private int _formCopy;
        /// <summary>
        /// Only the form name defaults to empty; the module name stays null until a constructor
        /// sets it.
        /// </summary>
        private string _formName = string.Empty;
        #endregion
    }

    /// <summary>
    /// Serialization data of the locked state of an entry.
    /// </summary>
    [DebuggerDisplay("LockedSerializationData(Form:{FormName} Copy:{FormCopy} Entry:{EntryName} IsLocked:{IsLocked} ")]
    public class LockedSerializationData : ElementSerializationData
    {
        /// <summary>
        /// Constructs an instance of this type by parameters.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="formName"></param>
        /// <param name="formCopy"></param>
        /// <param name="entryName"></param>
        /// <param name="entryCopy"></param>
        /// <param name="isLocked"></param>
        public LockedSerializationData(string moduleName, string formName, int formCopy, string entryName,int entryCopy, bool isLocked) : base (moduleName, formName,formCopy)
        {
            EntryName = entryName;
            EntryCopy = entryCopy;
            IsLocked = isLocked;
        }

        /// <summary>
        /// Constructs an instance of this type.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="form"></param>
        /// <param name="entry"></param>
        public LockedSerializationData(Module module, Form form, Entry entry) : base(module, form)
        {
            if (entry == null)
                throw new ArgumentNullException("entry");

            EntryName = entry.Name;
            EntryNumber = entry.Id;
            EntryCopy = entry.Copy;
            // The locked state is read from the entry.
            IsLocked  = entry.IsLocked;
        }

        #region Public Properties
        internal int FormLoadId { get { return _formLoadId; } set { _formLoadId = value; } }        
        /// <summary>
        /// Gets or sets the name of the entry.
        /// </summary>
        public string EntryName { get; set; }

        /// <summary>
        /// Gets or sets the ID of the entry.
        /// </summary>
        public int EntryNumber { get; set; }

        /// <summary>
        /// Gets or sets the copy number of the entry.
        /// </summary>
        public int EntryCopy { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the entry is locked.
        /// </summary>
        public bool IsLocked { get; set; }

        #endregion

        /// <summary>
        /// Gets the instance of the entry that is referenced
        /// by this instance.
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        public Entry GetEntry(Binder binder)
        {
            // If the form is not loaded GetForm returns null and this call throws
            // NullReferenceException.
            Form form = GetForm(binder);
            return form.GetEntry(EntryName, EntryCopy);
        }

        /// <summary>
        /// Deserializes the instance data into the referenced entry (entry does not have
        /// to be from the same instance as the one from which this data was serialized).
        /// </summary>
        /// <param name="entry"></param>
        public virtual void UpdateEntry(Entry entry)
        {
            if (entry == null)
                throw new ArgumentNullException("entry");

            // Only locks are applied; a false IsLocked leaves an already locked entry locked.
            if (IsLocked)
                entry.IsLocked = true;
        }

        /// <summary>
        /// Deserializes the instance data into the referenced entry.
        /// </summary>
        /// <param name="binder"></param>
        public void UpdateEntry(Binder binder)
        {
            UpdateEntry(GetEntry(binder));
        }

        private int _formLoadId;
    }
}
