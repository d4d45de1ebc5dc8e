/*
 * Builds or extends a Binder through a fluent chain. A static WithPackage or WithBinder call
 * supplies the binder. WithModule then sets the current module, a form call sets the current form
 * within it, and WithEntry picks an entry on that form. Each step returns the same builder through
 * a narrower interface. The three current-element fields are the state each later step acts on, so
 * calls must come in the order module, form, entry. The finished binder is read from the Binder
 * property or through the implicit conversion.
 */
using System;
using FenteDor.Forms.Core;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Engine
{
    public sealed class BinderBuilder : IBinderBuilderModule, IBinderBuilderForm, IBinderBuilderEntry, IBinderBuilder
    {
        #region Private Members

        private Binder _binder;
        /// <summary>
        /// Set by WithModule; every form call throws InvalidOperationException while it is null.
        /// </summary>
        private Module _currentModule;
        /// <summary>
        /// Set by the form calls; read by WithEntry and by the form-level WithExtendedProperty.
        /// </summary>
        private Form _currentForm;
        /// <summary>
        /// Replaced on each WithEntry call; the entry-level methods act on it.
        /// </summary>
        private Entry _currentEntry;

        #endregion Private Members

        #region Public Methods

        public static IBinderBuilder WithPackage(string packageName, Type binderType)
        {
            BinderBuilder builder = new BinderBuilder();
            // The binder type needs a public constructor taking the package name and a bool; false
            // is passed as that bool.
            builder._binder = (Binder)Activator.CreateInstance(binderType, packageName, false);
            return builder;
        }

        public static IBinderBuilder WithPackage(string packageName)
        {
            return BinderBuilder.WithPackage(packageName, typeof(Binder));
        }

        /// <summary>
        /// Wraps an existing binder, so later steps change that binder in place.
        /// </summary>
        public static IBinderBuilder WithBinder(Binder binder)
        {
            BinderBuilder builder = new BinderBuilder();
            builder._binder = binder;
            return builder;
        }

        #endregion // Public Methods

        #region IBinderBuilder Impl

        IBinderBuilderModule IBinderBuilder.WithModule(string moduleName)
        {
            // Adds the module on first use and reuses the loaded one after that, so repeating the
            // same name never adds a second module.
            if (!_binder.IsModuleLoaded(moduleName))
            {
                _currentModule = _binder.AddModule(moduleName);
            }
            else
            {
                _currentModule = _binder.GetModule(moduleName);
            }
            return this;
        }

        private void CheckCurrentModuleAssigned(string formName)
        {
            if (_currentModule == null)
            {
                throw new InvalidOperationException(
                    string.Format("Undefined Module. Unable to set Form context for {0}.", formName));
            }
        }

        private Form GetParentForm(string formName, string parentModuleName,
            string parentFormName, int parentFormCopy)
        {
            Form parentForm = _binder.GetForm(parentModuleName, parentFormName, parentFormCopy);
            if (parentForm == null)
            {
                throw new InvalidOperationException(
                    string.Format("Unable find parent form {0}, copy {1} does in the binder.", parentFormName, parentFormCopy));
            }
            return parentForm;
        }

        /// <summary>
        /// Adds a new form to the current module with no parent and makes it the current form.
        /// </summary>
        IBinderBuilderForm IBinderBuilder.WithNewForm(string formName)
        {
            this.CheckCurrentModuleAssigned(formName);
            _currentForm = _binder.AddForm(_currentModule.Name, formName);
            return this;
        }

        /// <summary>
        /// The parent form must already be in the binder; otherwise InvalidOperationException is
        /// thrown before any form is added.
        /// </summary>
        IBinderBuilderForm IBinderBuilder.WithNewForm(string formName, 
            string parentModuleName, string parentFormName, int parentFormCopy)
        {
            this.CheckCurrentModuleAssigned(formName);
            Form parentForm = GetParentForm(formName, parentModuleName, parentFormName, parentFormCopy);
            _currentForm = _binder.AddForm(_currentModule.Name, formName, parentForm);
            return this;
        }

        /// <summary>
        /// Finds the parent form, then the named entry copy on it, and adds a scratchpad for that
        /// entry to the current module. A missing parent form or entry throws before anything is
        /// added. formName appears only in error messages.
        /// </summary>
        IBinderBuilderForm IBinderBuilder.WithScratchpad(string formName, string parentModuleName, string parentFormName, int parentFormCopy,
                    string parentEntryName, int parentEntryCopy)
        {
            this.CheckCurrentModuleAssigned(formName);
            Form parentForm = GetParentForm(formName, parentModuleName, parentFormName, parentFormCopy);
            Entry parentEntry = parentForm.GetEntry(parentEntryName, parentEntryCopy);
            if (parentEntry == null)
            {
                throw new InvalidOperationException(string.Format(
                            "Unable to add new Scratchpad {0} because parent form {1} does not contain entry {2} copy {3}.",
                            formName, parentFormName, parentEntryName, parentEntryCopy));
            }
            _currentForm = _binder.AddScratchpad(_currentModule.Name, parentEntry);
            return this;
        }

        /// <summary>
        /// Selects a form copy that is already loaded and never adds one. It throws when no module
        /// is set or when that copy is not loaded.
        /// </summary>
        IBinderBuilderForm IBinderBuilder.WithExistingForm(string formName, int copy)
        {
            if (_currentModule == null)
            {
                throw new InvalidOperationException(
                    string.Format("Undefined Module. Unable to set Form context for {0}.", formName));
            }

            if (!_binder.IsFormLoaded(_currentModule.Name, formName, copy))
            {
                throw new InvalidOperationException(
                    string.Format("Form {0}, Copy {1} does not exist.", formName, copy)
                    );
            }
            _currentForm = _binder.GetForm(_currentModule.Name, formName, copy);
            return this;
        }

        /// <summary>
        /// Defaults to the first copy of the entry.
        /// </summary>
        IBinderBuilderEntry IBinderBuilder.WithEntry(string entryName)
        {
            return ((IBinderBuilder)this).WithEntry(entryName, 1);
        }

        IBinderBuilderEntry IBinderBuilder.WithEntry(string entryName, int copy)
        {
            _currentEntry = _currentForm.GetEntry(entryName, copy);
            return this;
        }

        public Binder Binder
        {
            get
            {
                return _binder;
            }
        }

        #endregion IBinderBuilder Impl

        #region IBinderBuilderModule Impl

        IBinderBuilderModule IBinderBuilderModule.WithExtendedProperty(string name, object value)
        {
            _currentModule.SetExtendedPropertyValue(name, value);
            return this;
        }

        #endregion // IBinderBuilderModule Impl

        #region IBinderBuilderForm Impl

        IBinderBuilderForm IBinderBuilderForm.WithExtendedProperty(string name, object value)
        {
            _currentForm.SetExtendedPropertyValue(name, value);
            return this;
        }

        #endregion // IBinderBuilderForm Impl

        #region IBinderBuilderEntry Impl

        /// <summary>
        /// Throws when no entry is selected, naming the current form in the message.
        /// </summary>
        IBinderBuilderEntry IBinderBuilderEntry.WithExtendedProperty(string name, object value)
        {
            if (_currentEntry == null)
            {
                throw new InvalidOperationException(
                    string.Format("No EntryContext for form {0}, when setting extended property {1}.",
                    _currentForm.Name, name));
            }
            _currentEntry.SetExtendedPropertyValue(name, value);
            return this;
        }

        IBinderBuilderEntry IBinderBuilderEntry.WithValue(object value)
        {
            _currentEntry.Value = value;
            return this;
        }

        #endregion // IBinderBuilderEntry Impl

        #region Type Specific Conversions

        /// <summary>
        /// Lets a BinderBuilder stand wherever a Binder is expected, giving the binder it wraps.
        /// </summary>
        public static implicit operator Binder(BinderBuilder builder)
        {
            return builder.Binder;
        }

        #endregion // Type Specific Conversions
    }
}
