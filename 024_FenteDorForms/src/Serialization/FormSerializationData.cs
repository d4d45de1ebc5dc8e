/*
 * Holds the identity of one saved form (module, form name and copy, kept by the base class) and
 * where that form sits under a parent: the parent form's module, name, id and copy, and the parent
 * entry's name, id and copy. A record is built from strings read back from saved data, from a live
 * Form, or from static definitions. AddToBinder later turns the record back into a loaded form or
 * scratchpad inside a Binder. Children and LoadId let loading code arrange records into a tree and
 * number them. Empty parent names with zero copies are what HasParent reads as "no parent".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;

using FenteDor.Forms.Engine;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Serialization
{
    [DebuggerDisplay("FormSerializationData(LoadId:{LoadId} Form:{FormName} Copy:{FormCopy} Parent:{ParentFormName} ParentCopy:{ParentFormCopy}")]
    public class FormSerializationData : ElementSerializationData
    {
        /// <summary>
        /// Only ever set through the LoadId property; nothing in this class assigns it.
        /// </summary>
        private int _loadId;

        /// <summary>
        /// Stays zero for records built from strings, because only the Form and static-data
        /// constructors know ids.
        /// </summary>
        private int _parentFormId;
        private int _parentFormCopy;
        private int _parentEntryCopy;
        private int _parentEntryId;

        /// <summary>
        /// Created up front so HasChildren, Children and ClearChildren never meet a null list.
        /// </summary>
        private List<FormSerializationData> _children = new List<FormSerializationData>();
        /// <summary>
        /// These empty defaults remain when the Form or static-data constructors find no parent to
        /// copy.
        /// </summary>
        private string _parentFormModuleName = string.Empty;
        private string _parentFormName = string.Empty;
        private string _parentEntryName = string.Empty;

        public FormSerializationData(
            string moduleName, 
            string formName, 
            int formCopy, 
            string parentFormModuleName,
            string parentFormName, 
            int parentFormCopy,
            string parentEntryName,
            int parentEntryCopy) 
            : base(moduleName, formName, formCopy)
        {
            this._parentFormModuleName = parentFormModuleName;
            this._parentFormName = parentFormName;
            this._parentFormCopy = parentFormCopy;
            this._parentEntryName = parentEntryName;
            this._parentEntryCopy = parentEntryCopy;
        }

        /// <summary>
        /// Builds a parentless record: empty names and zero copies make HasParent false and leave
        /// the parent entry empty.
        /// </summary>
        public FormSerializationData(string moduleName, string formName, int formCopy) 
            : this(moduleName, formName, formCopy, string.Empty, string.Empty, 0, string.Empty, 0)
        {
        }

        public FormSerializationData(Module module, Form form)
            : base(module, form)
        {
            // ParentForm.Parent is the module that owns the parent form, so its name becomes the
            // parent module name. The entry fields are filled only when the form also has a
            // ParentEntry; otherwise they stay empty and zero.
            if (form.HasParentForm)
            {
                this._parentFormModuleName = form.ParentForm.Parent.Name;
                this._parentFormName = form.ParentForm.Name;
                this._parentFormId = form.ParentForm.Id;
                this._parentFormCopy = form.ParentForm.Copy;
                if (form.ParentEntry != null)
                {
                    this._parentEntryId = form.ParentEntry.Id;
                    this._parentEntryName = form.ParentEntry.Name;
                    this._parentEntryCopy = form.ParentEntry.Copy;
                }
            }
        }

        public FormSerializationData(
            ModuleStaticData module, 
            FormStaticData form, 
            int formCopy, 
            ModuleStaticData parentModule,
            FormStaticData parentForm, 
            int parentFormCopy, 
            EntryStaticData parentEntry,
            int parentEntryCopy)
            : base(module, form, formCopy)
        {
            // Parent data is taken only when both definitions are given and the copy is positive.
            // A copy of zero or less leaves the record parentless even if definitions are passed.
            // The entry fields additionally need a non-null parentEntry, and parentEntryCopy is
            // ignored without one.
            if (parentModule != null && parentForm != null && parentFormCopy > 0) // set parent fields
            {
                this._parentFormModuleName = parentModule.Name;
                this._parentFormName = parentForm.Name;
                this._parentFormId = parentForm.Id;
                this._parentFormCopy = parentFormCopy;
                if (parentEntry != null)
                {
                    this._parentEntryId = parentEntry.Id;
                    this._parentEntryName = parentEntry.Name;
                    this._parentEntryCopy = parentEntryCopy;
                }
            }    
        }

        /// <summary>
        /// Parentless variant: the null definitions and zero copy fail the parent test in the full
        /// constructor.
        /// </summary>
        public FormSerializationData(ModuleStaticData module, FormStaticData form, int formCopy) 
            : this(module, form, formCopy, null, null, 0, null, 0)
        {
        }

        #region Internal Properties

        internal bool HasChildren
        {
            get { return _children.Count > 0; }
        }

        protected internal bool HasParent
        {
            get
            {
                // Needs both a name and a non-zero copy. For example, name "ABC" with copy 0
                // counts as no parent, while a negative copy still passes here.
                return !string.IsNullOrEmpty(ParentFormName) && (ParentFormCopy != 0);
            }
        }

        internal int LoadId
        {
            get { return _loadId; }
            set { _loadId = value; }
        }

        internal System.Collections.Generic.ICollection<FormSerializationData> Children
        {
            get { return _children; }
        }
        #endregion

        #region Internal Methods

        internal string GetParentFormKey()
        {
            // Produces "name.copy", e.g. parent "ABC" with copy 2 gives "ABC.2"; the invariant
            // culture keeps the number free of locale formatting. The parent module name is not
            // part of the key, so parents of equal name and copy in different modules share a key.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}.{1}",ParentFormName, ParentFormCopy);
        }

        internal void ClearChildren()
        {
            _children.Clear();
        }


        /// <summary>
        /// No check for null or duplicates; the same child added twice appears twice in Children.
        /// </summary>
        internal void AddChild(FormSerializationData child)
        {
            _children.Add(child);
        }

        #endregion

        #region Private Properties
        private Form GetParentForm(Binder binder)
        {
            string moduleName = this.ModuleName;
            // With no parent module name recorded, the lookup uses this form's own module. For a
            // parentless record the binder receives an empty name and copy 0.
            if (!string.IsNullOrEmpty(ParentFormModuleName))
                moduleName = ParentFormModuleName;
            return binder.GetForm(moduleName, ParentFormName, ParentFormCopy);
        }
        #endregion

        public string ParentFormModuleName
        {
            get
            {
                return this._parentFormModuleName;
            }
        }

        public string ParentFormName
        {
            get
            {
                return this._parentFormName;
            }
        }

        public int ParentFormId
        {
            get
            {
                return this._parentFormId;
            }
        }

        public int ParentFormCopy
        {
            get { return _parentFormCopy; }
            // Settable, so changing it after construction also changes HasParent and
            // GetParentFormKey.
            set { _parentFormCopy = value; }
        }

        public string ParentEntryName
        {
            get
            {
                return this._parentEntryName;
            }
        }

        public int ParentEntryCopy
        {
            get { return _parentEntryCopy; }
            set { _parentEntryCopy = value; }
        }

        public int ParentEntryId
        {
            get { return _parentEntryId; }
            set { _parentEntryId = value; }
        }

        /// <summary>
        /// Restores this record into the binder. An already-loaded form is skipped, a ZSCRATCH form
        /// becomes a scratchpad hung on its parent entry, and any other form is added under its
        /// resolved parent form.
        /// </summary>
        public void AddToBinder(Binder binder)
        {
            if (binder == null)
            {
                throw new ArgumentNullException("binder");
            }
            // Uses the base class's loaded check so a second call for the same record adds nothing
            // twice.
            if (GetIsFormLoaded(binder))
            {
                //form already exists no need to load it again.
                return;
            }
            // A ZSCRATCH form is not added as an ordinary form; it needs an existing parent entry
            // to attach to.
            if (this.FormName == "ZSCRATCH")
            {
                // find the parent entry.
                Entry parentEntry = binder.GetEntry(
                    this.ModuleName,this.ParentFormName, this.ParentFormCopy, this.ParentEntryName, this.ParentEntryCopy);
                if (parentEntry == null)
                {
                    // The fallback module name is the first two characters of the parent form
                    // name, e.g. "ABFORM" gives module "AB", and it is tried only if that module
                    // is loaded. A parent form name shorter than two characters makes Substring
                    // throw ArgumentOutOfRangeException.
                    string parentForm = ParentFormName.Substring(0, 2);
                    if (binder.IsModuleLoaded(parentForm))
                    {
                        parentEntry = binder.GetEntry(
                            parentForm, this.ParentFormName, this.ParentFormCopy, this.ParentEntryName, this.ParentEntryCopy); ;
                    }
                }
                // Reached when both the own-module and the fallback lookups found nothing, or the
                // fallback module was not loaded.
                if (parentEntry == null)
                {
                    throw new EngineException("Unable to UpdateBinder because Parent Form/Entry for Scratchpad can not be found.");
                }
                else
                {
                    binder.AddScratchpad(this.ModuleName, parentEntry);
                }
            }
            else
            {
                // The parent form is resolved before AddForm runs, so the binder receives the
                // parent object rather than names.
                binder.AddForm(ModuleName, FormName, GetParentForm(binder));
            }            
        }
    }
}
