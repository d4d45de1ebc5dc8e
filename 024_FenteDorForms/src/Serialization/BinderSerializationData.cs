using System;
using System.Collections.Generic;

using FenteDor.Forms.Engine;
using FenteDor.Forms.Properties;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Serialization
{
    /// <summary>
    /// Represents the data accumulated from persisting portions of a
    /// <see cref="FenteDor.Forms.Engine.Binder"/> instance during serialization.
    /// </summary>
    public class BinderSerializationData
    {
        #region Fields

        private bool _modulesAreUnavailable;
        private BinderLoadContext _loadContext;
        private string _packageName;
        private Guid _binderId;
        private Type _type;

        private readonly Dictionary<string, object>
            _missingModules = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BinderSerializationData"/> class.
        /// </summary>
        public BinderSerializationData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BinderSerializationData"/> class.
        /// </summary>
        /// <param name="binder">The binder to extract persistent data from.</param>
        public BinderSerializationData(Binder binder)
        {
            // Uses the default strategy created by the field initializer, which has already run by
            // the time the constructor body executes.
            _serializationStrategy.ExtractData(binder, this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BinderSerializationData"/> class.
        /// </summary>
        /// <param name="binder">The binder to extract persistent data from.</param>
        /// <param name="serializationStrategy">The serialization strategy to use.</param>
        public BinderSerializationData(Binder binder, BinderSerializationStrategy serializationStrategy)
        {
            _serializationStrategy = serializationStrategy;
            _serializationStrategy.ExtractData(binder, this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the context to be used during load.
        /// </summary>
        public BinderLoadContext LoadContext
        {
            get { return _loadContext; }
            set { _loadContext = value; }
        }

        /// <summary>
        /// Indicates whether forms need to be sorted before updating the binder.
        /// </summary>
        /// <value><see langword="true"/> if the forms require a sort; otherwise, <see langword="false"/>.</value>
        public bool FormSortRequired
        {
            get { return _formSortRequired; }
            set { _formSortRequired = value; }
        }

        /// <summary>
        /// Gets or sets the name of the package.
        /// </summary>
        public string PackageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the binder.
        /// </summary>
        public Guid BinderId
        {
            get { return _binderId; }
            set { _binderId = value; }
        }

        /// <summary>
        /// Gets or sets the type of binder.
        /// </summary>
        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets a list of the modules that can be loaded.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of module names.</value>
        public ICollection<string> LoadableModules
        {
            get { return _loadableModules; }
        }

        /// <summary>
        /// Gets a list of entry serialization data.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="EntrySerializationData"/>.</value>
        public ICollection<EntrySerializationData> EntryInfo
        {
            get { return _entryInfo; }
        }

        /// <summary>
        /// Gets a list of form serialization data.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="FormSerializationData"/>.</value>
        public ICollection<FormSerializationData> FormInfo
        {
            get { return _formInfo; }
        }

        /// <summary>
        /// Gets a list of override serialization data.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="OverrideSerializationData"/>.</value>
        public ICollection<OverrideSerializationData> OverrideInfo
        {
            get { return _overrideInfo; }
        }

        /// <summary>
        /// Gets a list of locked element serialization data.
        /// </summary>
        /// <value>A <see cref="List{T}"/> of <see cref="LockedSerializationData"/>.</value>
        public ICollection<LockedSerializationData> LockedInfo
        {
            get { return _lockedInfo; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Orders the stored <see cref="FormSerializationData"/> items based on scratchpad dependencies
        /// within the forms prior to calling <see cref="UpdateBinder"/>.
        /// </summary>
        public void SortForms()
        {
            // Replaces the list, so callers holding the earlier FormInfo collection still see the
            // unsorted order.
            _formInfo = new List<FormSerializationData>(FormSerializationSorter.Sort(this));
            FormSortRequired = false;
        }

        /// <summary>
        /// Adds an <see cref="OverrideSerializationData"/> instance to the collection of override data.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(OverrideSerializationData item)
        {
            _overrideInfo.Add(item);
        }

        /// <summary>
        /// Adds an <see cref="EntrySerializationData"/> instance to the collection of entry data.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(EntrySerializationData item)
        {
            _entryInfo.Add(item);
        }

        /// <summary>
        /// Adds an <see cref="FormSerializationData"/> instance to the collection of form data.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(FormSerializationData item)
        {
            _formInfo.Add(item);
        }

        public Binder GetPopulatedBinder(BinderLoadContext loadContext)
        {
            return GetPopulatedBinder(loadContext, false);
        }

        /// <summary>
        /// Gets a fully configured <see cref="Binder"/> based on
        /// information provided during serialization.
        /// </summary>
        /// <returns>A <see cref="Binder"/>.</returns>
        public Binder GetPopulatedBinder(BinderLoadContext loadContext, bool processTemplates)
        {
            if (loadContext == null) throw new ArgumentNullException("loadContext");
            // Stored for the Populate methods, which read the error behaviors from it.
            _loadContext = loadContext;

            // The package name saved with the data takes precedence. The load context only fills
            // it in when none was saved.
            if (String.IsNullOrEmpty(PackageName) && !String.IsNullOrEmpty(loadContext.PackageName))
            {
                PackageName = loadContext.PackageName;
            }

            // Must run after PackageName is settled, because availability is checked against that
            // package. It throws if the package itself is unknown.
            CheckModuleAvailability();
            
            // throw if there are unavailable modules & the default is to blow up
            if (ModulesAreUnavailable && _loadContext.ModuleLoadErrorBehavior == BinderLoadErrorBehavior.ThrowException)
            {
                throw GetModulesUnavailableException();
            }

            // The binder type must have a constructor taking (string, bool). Activator will fail
            // otherwise.
            Binder binder = CreateBinderInstance(processTemplates);

            // We suppress calculation and calculation-related
            // event during when populating the instance.
            binder.IsLoading = true;
            binder.TemplateProcessingEnabled = false;

            // The order matters: modules must exist before their forms are added, and forms must
            // exist before overrides, locks and entries can find their entries. The finally block
            // restores the flags even when a step throws.
            try
            {
                PopulateBinder(binder);
                PopulateModules(binder);
                PopulateFormData(binder);
                PopulateOverrideData(binder);
                PopulateLockedData(binder);
                PopulateEntryData(binder);
            }
            finally
            {
                binder.IsLoading = false;
                binder.TemplateProcessingEnabled = true;
            }

            // This repeated calculation ensures that any dependencies between
            // calculations and data element locks / overrides are taken into account.
            binder.Compute();
            // Two passes let values that depend on locks or overrides settle. A single pass can
            // leave stale results.
            binder.Compute();

            return binder;
        }

        /// <summary>
        /// Adds the module name to the list of loadable modules if it is not already present.
        /// </summary>
        /// <param name="moduleName">The name of the module.</param>
        internal void AddModuleIfNeeded(string moduleName)
        {
            // The comparison here is ordinal and case-sensitive, while _missingModules ignores
            // case, so names differing only in case are both kept.
            if (_loadableModules.IndexOf(moduleName) == -1)
            {
                _loadableModules.Add(moduleName);
            }
        }

        #endregion

        #region Implementation

        private readonly BinderSerializationStrategy _serializationStrategy = new BinderSerializationStrategy();
        private bool _formSortRequired = true;
        private readonly List<string> _loadableModules = new List<string>();
        private readonly List<EntrySerializationData> _entryInfo = new List<EntrySerializationData>();
        private List<FormSerializationData> _formInfo = new List<FormSerializationData>();
        private readonly List<OverrideSerializationData> _overrideInfo = new List<OverrideSerializationData>();
        private readonly List<LockedSerializationData> _lockedInfo = new List<LockedSerializationData>();

        /// <summary>
        /// Instantiates a <see cref="Binder"/> of the type specified using
        /// the configuration set for the current instance.
        /// </summary>
        /// <param name="processTemplates">True if initial template processing should occur.</param>
        /// <returns>The configured <see cref="Binder"/> instance.</returns>
        private Binder CreateBinderInstance(bool processTemplates)
        {
            return (Binder)Activator.CreateInstance
                (
                    _type,
                    new object[]{PackageName, processTemplates}
                );
        }

        /// <summary>
        /// Identifies modules which to not exist in the current package
        /// and updates the collection of unavailable modules.
        /// </summary>
        private void CheckModuleAvailability()
        {
            PackageDescriptor packageDescriptor = PackageInformation.GetDescriptor(PackageName);
            if (null == packageDescriptor)
            {
                throw new EngineException(Resources.PackageNotAvailable, PackageName);
            }

            foreach (string moduleName in LoadableModules)
            {
                if (!packageDescriptor.GetIsModuleAvailable(moduleName))
                {
                    // Dictionary.Add throws on a duplicate key. Calling this method a second time
                    // on the same instance would throw for modules already recorded as missing.
                    _missingModules.Add(moduleName, null);
                }
            }
            ModulesAreUnavailable = (_missingModules.Count > 0);
        }

        /// <summary>
        /// Determines if module by the name provided is missing
        /// from the current application.
        /// </summary>
        /// <param name="moduleName">The name being evaluated.</param>
        /// <returns><see langword="true"/> if the module is available; otherwise, <see langword="false"/>.</returns>
        private bool IsModuleAvailable(string moduleName)
        {
            // This short-circuit keeps every module available when the check found nothing
            // missing.
            if (!ModulesAreUnavailable) return true;
            return !_missingModules.ContainsKey(moduleName);
        }

        /// <summary>
        /// Constructs and returns an exception indicating one or more
        /// modules to be loaded are missing from the application.
        /// </summary>
        /// <returns>The exception.</returns>
        private ModuleUnavailableException GetModulesUnavailableException()
        {
            string[] missingModules = new string[_missingModules.Count];
            _missingModules.Keys.CopyTo(missingModules, 0);
            return new ModuleUnavailableException(Resources.ModulesNotAvailable, missingModules);
        }

        /// <summary>
        /// Identifies if the <see cref="FormSerializationData"/> is allowed to
        /// be processed based on the availability of the associated module.
        /// </summary>
        /// <param name="item">The item being evaluated.</param>
        /// <returns><see langword="true"/> if the item be processed; otherwise, <see langword="false"/>.</returns>
        private bool CanProcessItem(FormSerializationData item)
        {
            return (IsModuleAvailable(item.ModuleName));
        }

        /// <summary>
        /// Identifies if the <see cref="EntrySerializationData"/> is allowed to
        /// be processed based on the availability of the associated module.
        /// </summary>
        /// <param name="item">The item being evaluated.</param>
        /// <returns><see langword="true"/> if the item be processed; otherwise, <see langword="false"/>.</returns>
        private bool CanProcessItem(EntrySerializationData item)
        {
            // Entries marked carry-forward-only are never applied to the rebuilt binder.
            return IsModuleAvailable(item.ModuleName) && !item.CarryForwardOnly;
        }

        /// <summary>
        /// Identifies if the <see cref="OverrideSerializationData"/> is allowed to
        /// be processed based on the availability of the associated module.
        /// </summary>
        /// <param name="item">The item being evaluated.</param>
        /// <returns><see langword="true"/> if the item be processed; otherwise, <see langword="false"/>.</returns>
        private bool CanProcessItem(OverrideSerializationData item)
        {
            return (IsModuleAvailable(item.ModuleName));
        }

        /// <summary>
        /// Identifies if the <see cref="LockedSerializationData"/> is allowed to
        /// be processed based on the availability of the associated module.
        /// </summary>
        /// <param name="item">The item being evaluated.</param>
        /// <returns><see langword="true"/> if the item be processed; otherwise, <see langword="false"/>.</returns>
        private bool CanProcessItem(LockedSerializationData item)
        {
            return (IsModuleAvailable(item.ModuleName));
        }

        /// <summary>
        /// Applies saved override data to the specified <see cref="Binder"/>.
        /// </summary>
        /// <param name="binder">The <see cref="Binder"/> being updated.</param>
        private void PopulateOverrideData(Binder binder)
        {
            foreach (OverrideSerializationData item in OverrideInfo)
            {
                if (!CanProcessItem(item)) continue;

                try
                {
                    item.UpdateEntry(binder);
                }
                catch
                {
                    if (_loadContext.EntryLoadErrorBehavior == BinderLoadErrorBehavior.ThrowException)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Applies saved locked data to the specified <see cref="Binder"/>.
        /// </summary>
        /// <param name="binder">The <see cref="Binder"/> being updated.</param>
        private void PopulateLockedData(Binder binder)
        {
            foreach (LockedSerializationData item in LockedInfo)
            {
                if (!CanProcessItem(item)) continue;

                try
                {
                    item.UpdateEntry(binder);
                }
                catch
                {
                    if (_loadContext.EntryLoadErrorBehavior == BinderLoadErrorBehavior.ThrowException)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Applies saved entry data to the specified <see cref="Binder"/>.
        /// </summary>
        /// <param name="binder">The <see cref="Binder"/> being updated.</param>
        private void PopulateEntryData(Binder binder)
        {
            foreach (EntrySerializationData item in EntryInfo)
            {
                if (!CanProcessItem(item)) continue;

                try
                {
                    item.UpdateEntry(binder);
                }
                catch
                {
                    if (_loadContext.EntryLoadErrorBehavior == BinderLoadErrorBehavior.ThrowException)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Applies saved form data to the specified <see cref="Binder"/>.
        /// </summary>
        /// <param name="binder">The <see cref="Binder"/> being updated.</param>
        private void PopulateFormData(Binder binder)
        {
            // We can't establish the proper state of the forms if they
            // haven't been loaded in the proper order.  Sorting scratchpad
            // also helps improve performance by loading forms using data
            // pulled from the cache.  Without this sort it's possible to
            // force a lot of scratchpads to recalculate multiple times during
            // the load process.
            SortForms();

            foreach (FormSerializationData item in FormInfo)
            {
                if (!CanProcessItem(item)) continue;

                try
                {
                    item.AddToBinder(binder);
                }
                catch
                {
                    if (_loadContext.FormLoadErrorBehavior == BinderLoadErrorBehavior.ThrowException)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Adds all modules that have been saved for load to the specified <see cref="Binder"/>.
        /// </summary>
        /// <param name="binder">The <see cref="Binder"/> being updated.</param>
        private void PopulateModules(Binder binder)
        {
            string baseModuleName = binder.Package.BaseModule.Name;
            foreach (string moduleName in this.LoadableModules)
            {
                // The base module is already part of the binder.
                if (String.Compare(moduleName, baseModuleName, StringComparison.OrdinalIgnoreCase) == 0)
                    continue;

                if (IsModuleAvailable(moduleName))
                {
                    binder.AddModule(moduleName);
                }
            }
        }

        /// <summary>
        /// Applies the save binder data to the specified <see cref="Binder"/>.
        /// </summary>
        /// <param name="binder">The <see cref="Binder"/> being updated.</param>
        private void PopulateBinder(Binder binder)
        {
            // An empty Guid means no id was saved, so the binder keeps the id it was constructed
            // with.
            if (this.BinderId != Guid.Empty)
            {
                binder.Id = this.BinderId;
            }
        }

        protected bool ModulesAreUnavailable
        {
            get { return _modulesAreUnavailable; }
            set { _modulesAreUnavailable = value; }
        }

        #endregion
    }
}
