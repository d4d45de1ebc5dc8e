using System;

using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;



namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Provides basic form constraints. More specific constraints
    /// can be applied via the IModuleActions provided method.
    /// </summary>
    public class DefaultFormConstraint : IFormConstraint
    {
        /// <summary>
        /// Returns a value indiciating if the input form can be removed.
        /// </summary>
        private static bool CanRemoveForm(Form form, Module targetModule)
        {
            bool canRemove;
            // A form that is not loaded cannot be removed.
            if (form == null)
            {
                canRemove = false;
            }
            else
            {
                FormGroupInfo formGroupInfo = targetModule.GetFormGroupInfo(form.Id);
                if (null == formGroupInfo)
                {
                    canRemove = form.IsDeleteable;
                }
                else
                {
                    // For a group, every member at the same copy must be deletable, so the group
                    // is removed together or not at all.
                    canRemove = true;
                    int[] formIds = formGroupInfo.GetFormsInGroup();
                    Form groupForm;
                    foreach (int formId in formIds)
                    {
                        // Each group member is assumed to be loaded at this copy; a missing member
                        // would fail on IsDeleteable.
                        groupForm = targetModule.GetForm(formId, form.Copy);
                        canRemove &= groupForm.IsDeleteable;
                        if (!canRemove)
                        {
                            //no need to process the rest of the loop.
                            break;
                        }
                    }
                }
            }
            return canRemove;
        }
        #region IFormConstraint Members
        /// <summary>
        /// Returns a value indicating if the input form can be created.
        /// The base class requires that a form be defined and loaded before 
        /// a new instance can be created.
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="parentForm"></param>
        /// <param name="targetModule"></param>
        /// <returns></returns>
        public bool CanCreateForm(string formName, Form parentForm, Module targetModule)
        {
            ElementReference moduleReference = targetModule.Reference;

            // Unknown names yield no id and are treated as not creatable.
            int? formId = FenteDor.Forms.StaticData.StaticDataManager.FormNameToId(
                moduleReference.PackageId,
                moduleReference.ModuleId,
                formName);
            if (!formId.HasValue)
            {
                //form is not defined
                return false;
            }
            return CanCreateForm(formId.Value, parentForm, targetModule);
        }
        public bool CanCreateForm(int formId, Form parentForm, Module targetModule)
        {
            if (targetModule == null)
            {
                throw new ArgumentNullException("targetModule");
            }

            if (!targetModule.IsFormDefined(formId))
            {
                //form is not defined
                return false;
            }

            // Supporting forms exist only under a parent form.
            if (targetModule.IsFormSupporting(formId) && parentForm == null)
            {
                //a parent form is required.
                return false;
            }

            // Only the first copy is checked: if it is absent, creation is allowed.
            if (!targetModule.IsFormLoaded(formId, 1))
            {
                //not loaded, so we can create it.
                return true;
            }

            Form targetForm = targetModule.GetForm(formId, 1);
            // Once the first copy exists, more copies are allowed only for spawnable forms.
            return targetForm.IsSpawnable;
        }

        public bool CanAddForm(Form form, Module targetModule)
        {
            // No checks are made here; adding is always allowed.
            return true;
        }
        /// <summary>
        /// Returns a value indicating if the form can be removed.
        /// Base implementation returns false for internal forms
        /// and on internal forms managed by the load if calculation.
        /// </summary>
        public bool CanRemoveForm(string formName, int formCopy, Module targetModule)
        {
            if (targetModule == null)
            {
                throw new ArgumentNullException("targetModule");
            }

            Form form = targetModule.GetForm(formName, formCopy);

            return CanRemoveForm(form, targetModule);
        }
        /// <summary>
        /// Returns a value indicating if the form can be removed.
        /// Base implementation returns false for internal forms
        /// and on internal forms managed by the load if calculation.
        /// </summary>
        public bool CanRemoveForm(int formId, int formCopy, Module targetModule)
        {
            if (targetModule == null)
            {
                throw new ArgumentNullException("targetModule");
            }

            Form form = targetModule.GetForm(formId, formCopy);

            return CanRemoveForm(form, targetModule);
        }
        #endregion
    }


    /// <summary>
    /// Provides event arguments for form removed events.
    /// </summary>
    public class FormRemovedEventArgs : BinderEventArgs
    {
        #region Member Fields
        int _moduleId;
        int _formId;
        int _formCopy;
        #endregion

        #region Public Properties
        public int ModuleId
        {
            get { return _moduleId; }
        }
        public int FormId
        {
            get { return _formId; }
        }
        public int FormCopy
        {
            get
            {
                return _formCopy;
            }
        }
        #endregion

        #region Class Constructor
        /// <summary>
        /// Initializes a new instance of the FormRemovedEventArgs class.
        /// </summary>
        /// <param name="binder">The reference to the calculation engine's Binder.</param>
        /// <param name="moduleId">The module contianing the removed form.</param>
        /// <param name="formId">The form being removed.</param>
        /// <param name="formCopy"></param>
        public FormRemovedEventArgs(Binder binder, int moduleId, int formId, int formCopy)
            : base(binder)
        {
            _moduleId = moduleId;
            _formId = formId;
            _formCopy = formCopy;
        }
        #endregion
    } //FormRemovedEventArgs
}
