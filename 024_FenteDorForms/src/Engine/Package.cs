using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using FenteDor.Forms.Core;
using UfsServiceManager = FenteDor.Forms.Core.ServiceManager;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine
{
	/// <summary>
	/// Represents calculation engine runtime package concept.
	/// </summary>
	/// <remarks>
	/// Check out also <see cref="FenteDor.Forms.StaticData.PackageStaticData"/>.
	/// </remarks>
	public sealed class Package : BinderElement, IEnumerable<Module>
    {
        /// <summary>
        /// This collection is list of <see cref="Module"/>
        /// </summary>
        private List<Module> _modules = new List<Module>();

        private PackageStaticData _staticData;

        #region private and internal methods

        /// <summary>
        /// Creates a new <see cref="Package"/> managed by <i>CalcEngine</i>.
        /// </summary>
        /// <param name="mediator"><i>CalcEngine</i></param>
        /// <param name="staticData">the static data of the package</param>
        internal Package(CalcEngineMediator mediator, PackageStaticData staticData)
            :base(mediator)
        {
            _staticData = staticData;
            // Every package starts with its base module. The engine constraint then refuses to add
            // it again or to remove it.
            AddModule(_staticData.BaseModuleName);
        }

        /// <summary>
        /// Gets the static data of this <see cref="Package"/>.
        /// </summary>
        internal PackageStaticData StaticData
        {
            get
            {
                return _staticData;
            }
        }

        private IModuleConstraint GetEngineConstraint()
        {
            var constraint = new EngineModuleConstraint();
            return constraint;
        }

        private IModuleConstraint GetAppConstraint()
        {
            if (UfsServiceManager.ObjectExists("AppModuleConstraint"))
            {
                var constraint = (IModuleConstraint)UfsServiceManager.GetObject("AppModuleConstraint");
                return constraint;
            }

            return null;
        }

        /// <summary>
        /// Adds a module given its name.
        /// </summary>
        /// <param name="moduleName">the name of the module to be added</param>
        /// <returns><c>null</c> if not successful</returns>
        internal Module AddModule(string moduleName)
        {
            // An unknown module name throws here, while RemoveModule returns false for the same
            // case.
            int? moduleId = StaticDataManager.ModuleNameToId(this.Id, moduleName);
            if (!moduleId.HasValue)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unable to resolve ModuleName '{0}' to an id during AddModule process", moduleName), "moduleName");
            }
            return AddModule(moduleId.Value);
        }

        /// <summary>
        /// Adds a module given the id.
        /// </summary>
        /// <param name="moduleId">the id number of the module to be added</param>
        /// <returns><c>null</c> if not successful</returns>
        internal Module AddModule(int moduleId)
        {
            IModuleConstraint engineConstraint = GetEngineConstraint();
            // Both constraints are checked before the static data lookup. An id that is already
            // loaded returns null before an unknown id could throw.
            if (engineConstraint != null && !engineConstraint.CanAddModule(moduleId, this))
            {
                return null;
            }

            IModuleConstraint appConstraint = GetAppConstraint();
            if (appConstraint != null && !appConstraint.CanAddModule(moduleId, this))
            {
                return null;
            }

            var moduleStaticData = _staticData.GetModuleStaticData(moduleId);
            if (moduleStaticData == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "module id [{0}] not found.", moduleId), "moduleId");
            }

            var module = BinderElementFactory.NewModule(Mediator, moduleStaticData);
            // Modules are kept in the order they were added, and lookups by name or id scan the
            // list in that order.
            _modules.Add(module);
            return module;
        }

        /// <summary>
        /// Removes a module from this Package.
        /// </summary>
        /// <param name="moduleName">the name of the module to be removed</param>
        /// <returns><c>false</c> if the module specified is not loaded, 
        /// could not be removed, or does not exists</returns>
        internal bool RemoveModule(string moduleName)
        {
            int? moduleId = StaticDataManager.ModuleNameToId(this.Id, moduleName);
            if (!moduleId.HasValue)
            {
                return false;
            }

            return RemoveModule(moduleId.Value);
        }

        /// <summary>
        /// Removes a module given the id number.
        /// </summary>
        /// <param name="moduleId">the id number of the module to be removed</param>
        /// <returns><c>false</c> if the module specified is not loaded, 
        /// could not be removed, or does not exists</returns>
        internal bool RemoveModule(int moduleId)
        {
            IModuleConstraint engineConstraint = GetEngineConstraint();
            if (engineConstraint != null && !engineConstraint.CanRemoveModule(moduleId, this))
            {
                return false;
            }

            IModuleConstraint appConstraint = GetAppConstraint();
            if (appConstraint != null && !appConstraint.CanRemoveModule(moduleId, this))
            {
                return false;
            }

            // The engine constraint has already confirmed the module is loaded, so module is not
            // null here.
            Module module = GetModule(moduleId);

            // Remove any scratchpad that belongs to any form in the module.
            ICollection<Form> forms = module.GetAllForms();
            foreach (Form form in forms)
            {
                foreach (Form childForm in form.ChildForms)
                {
                    if (childForm.IsScratchpad)
                    {
                        // Scratchpads are removed through their own module, because a child form
                        // can belong to another module.
                        childForm.Parent.RemoveScratchpad(childForm.Copy);
                    }
                }
            }

            // Remove the module.
            _modules.Remove(module);

            return true;
        }

        /// <summary>
        /// Gets a list of modules loaded peculiar to this Package.
        /// </summary>
        internal System.Collections.Generic.ICollection<Module> GetModules()
        {
            // This returns the live internal list, so callers can change the loaded modules
            // directly without going through the constraints.
            return _modules;
        }

        internal void Uncompute()
        {
            foreach (Module module in this)
            {
                module.Uncompute();
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the name of this <see cref="Package"/>.
        /// </summary>
        public string Name
        {
            get
            {
                return _staticData.Name;
            }
        }

        /// <summary>
        /// Gets the id of this <see cref="Package"/>.
        /// </summary>
        public int Id
        {
            get
            {
                return _staticData.Id;
            }
        }

        /// <summary>
        /// Gets the reference of this <see cref="Package"/>.
        /// </summary>
        public ElementReference Reference
        {
            get
            {
                return ElementReference.CreateInstance(this._staticData.Id);
            }
        }

        /// <summary>
        /// Gets the number of the <see cref="Module"/>s loaded in this
        /// <see cref="Package"/>
        /// </summary>
        public int ModuleCount
        {
            get
            {
                return _modules.Count;
            }
        }

        /// <summary>
        /// Gets the base module of this particular <see cref="Package"/>
        /// </summary>
        public Module BaseModule
        {
            get
            {
                return this.GetModule(this.StaticData.BaseModuleName);
            }
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Checks if this <see cref="Module"/> is loaded in the 
        /// <see cref="Package"/>
        /// </summary>
        /// <param name="moduleName">the name of the module</param>
        /// <returns>true if the module is loaded in this Package, false
        /// otherwise</returns>
        public bool IsModuleLoaded(string moduleName)
        {
            return GetModule(moduleName) != null;
        }

        /// <summary>
        /// Checks if this <see cref="Module"/> is loaded in the 
        /// <see cref="Package"/>
        /// </summary>
        /// <param name="moduleId">the id of the module</param>
        /// <returns>true if the module is loaded in this Package, false
        /// otherwise</returns>
        public bool IsModuleLoaded(int moduleId)
        {
            return GetModule(moduleId) != null;
        }

        /// <summary>
        /// Gets a module with the given name loaded in this Package.
        /// </summary>
        /// <param name="name">the name of the module to be obtained</param>
        /// <returns><c>Module</c> instance if found; 
        /// <c>null</c> if not found</returns>
        public Module GetModule(string name)
        {
            foreach (var module in _modules)
            {
                // Module names are compared ordinally, ignoring case.
                if (String.Compare(module.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return module;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a module with the given id loaded in this Package.
        /// </summary>
        /// <param name="moduleId">the id of the module to be obtained</param>
        /// <returns><c>Module</c> instance if found; 
        /// <c>null</c> if not found</returns>
        public Module GetModule(int moduleId)
        {
            foreach (var module in _modules)
            {
                if (module.Id == moduleId)
                {
                    return module;
                }
            }

            return null;
        }

        public override Uri ToUri(bool useNames)
        {
            return this.Reference.ToUri(this.Mediator.Binder.Id, useNames);
        }
        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            foreach (var module in _modules)
            {
                yield return module;
            }
        }

        #endregion

        #region IEnumerable<Module> Members

        IEnumerator<Module> IEnumerable<Module>.GetEnumerator()
        {
            foreach (var module in _modules)
            {
                yield return module;
            }
        }

        #endregion
    }
}
