/*
 * Loads packages and their modules into the static data manager. LoadPackage normalizes the name,
 * returns early if the package is already loaded, and otherwise, under a lock shared by all
 * loaders, builds the package from its descriptor, registers it and loads its base module.
 * LoadModule reads the module's bytes from the data provider, deserializes them with the binary
 * module formatter, attaches validation rules and triggers to entries, adds the module to its
 * package and then raises ModuleStaticDataLoaded. The provider is created on demand by
 * InitProvider and dropped after each load unless RetainProvider is set.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;

using FenteDor.Forms.Engine;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.DataValidation;

namespace FenteDor.Forms.StaticData
{
    /// <devdoc>
    ///     This class represents the object that handles reading and loading static data into the Static data manager.
    /// </devdoc>
    sealed internal class StaticDataLoader
    {
        /// <summary>
        /// Static, so package loading is serialized across every StaticDataLoader instance, not
        /// just this one.
        /// </summary>
        private static object _packageLoadLock = new object();

        private IStaticDataProvider _dataProvider;
        private AppDomain _loadDomain;
        private IFormatter _packageFormatter = new XmlPackageFormatter();
        private IFormatter _moduleFormatter = new BinaryModuleFormatter();
        private bool _retainProvider;

        public StaticDataLoader()
        {
        }

        /// <summary>
        /// Creates the default assembly-backed provider only when none is held; ClearProvider sets
        /// it back to null, so the next load creates a fresh one.
        /// </summary>
        private void InitProvider()
        {
            if (_dataProvider == null)
            {
                _dataProvider = new AssemblyStaticDataProvider();
            }
        }

        /// <summary>
        /// Event raised when a Module is loaded into the static data manager.
        /// </summary>
        public event EventHandler<ModuleStaticDataLoadedEventArgs> ModuleStaticDataLoaded;

        private Stream ReadStreamData(Stream dataStream)
        {
            // Do not dispose of the streams.  Make sure the caller does the dispose. It is necessary to copy the stream before
            // it gets handed off for deserialization because the deserializer will dispose the stream.

            long bytes = dataStream.Length;
            // Allocates the full stream length and reads from the stream's current position into
            // the buffer; the returned MemoryStream wraps that buffer starting at position 0.
            byte[] moduleBytes = new byte[dataStream.Length];
            dataStream.Read(moduleBytes, 0, (int) bytes);

            return new MemoryStream(moduleBytes);
        }

        private PackageStaticData GetPackageData(string packageName)
        {

            // The package is built from its descriptor only, with no modules; modules are added
            // later by LoadModule.
            PackageDescriptor descr = PackageInformation.GetDescriptor(packageName);
            if(descr == null)
            {
                throw new Exception(String.Format("Unable to find the required inforamtion for Package {0}.", packageName));
            }

            PackageStaticData packageStaticData = new PackageStaticData(descr.Name, descr.Id);
            packageStaticData.BaseModuleName = descr.BaseModuleName;

            return packageStaticData;
        }

        public bool RetainProvider
        {
            get { return _retainProvider; }
            set { _retainProvider = value; }
        }

        /// <summary>
        /// With RetainProvider set, the provider and load domain survive between loads; otherwise
        /// both references are dropped.
        /// </summary>
        public void ClearProvider()
        {
            // Clean up after we're done reading the data.
            if (RetainProvider)
            {
                return;
            }

            _dataProvider = null;

            if (_loadDomain != null)
            {
                _loadDomain = null;
            }
        }

        public void LoadPackage(string packageName)
        {

            packageName = StaticDataElement.NormalizeCase(packageName);

            // Unsynchronized first check so the common already-loaded case returns without taking
            // the lock.
            if (StaticDataManager.IsPackageLoaded(packageName))
            {
                return;
            }
            lock (_packageLoadLock)
            {
                //Check again in case another thread loaded it
                if (StaticDataManager.IsPackageLoaded(packageName))
                {
                    return;
                }

                InitProvider();

                try
                {

                    //Initialize the package with given name.
                    PackageStaticData packageStaticData = null;

                    try
                    {
                        packageStaticData = GetPackageData(packageName);
                    }
                    catch (Exception ex)
                    {
                        // wrap any exception that occurs and throw ours instead
                        throw new StaticDataManagerException(Properties.Resources.SDMPackageDataReadFailure, ex, packageName);
                    }

                    if (packageStaticData == null)
                    {
                        throw new StaticDataManagerException(Properties.Resources.SDMPackageDataReadFailure, packageName);
                    }

                    // Both names have passed through NormalizeCase, so a mismatch here means the
                    // descriptor describes a different package than the one requested.
                    if (packageStaticData.Name != packageName)
                    {
                        throw new StaticDataManagerException(Properties.Resources.SDMPackageNameMismatch, packageName, packageStaticData.Name);
                    }

                    // Registered before the base module loads, because LoadModule(string, string)
                    // looks the package up through StaticDataManager by name.
                    StaticDataManager.AddPackageStaticData(packageStaticData);

                    //Preload the base module.
                    if (packageStaticData.GetModuleStaticData(packageStaticData.BaseModuleName) == null)
                    {
                        // The nested LoadModule runs its own ClearProvider in its finally block;
                        // the outer finally calls it again, which has no further effect.
                        LoadModule(packageName, packageStaticData.BaseModuleName);
                    }
                }
                finally
                {
                    ClearProvider();
                }
            }
        }

        public ModuleStaticData LoadModule(string packageName, string moduleName)
        {

            PackageStaticData packageStaticData = StaticDataManager.GetPackageStaticData(packageName);

            // Looks the package up by name; the package must already be registered, as LoadPackage
            // ensures for the base module.
            return LoadModule(packageStaticData, moduleName);
        }

        public ModuleStaticData LoadModule(PackageStaticData packageStaticData, string moduleName)
        {

            ModuleStaticData moduleStaticData = null;

            InitProvider();

            try
            {
                using (Stream moduleData = GetModuleData(packageStaticData.Name, moduleName))
                {
                    // The formatter's result is cast with as, so data that deserializes to some
                    // other type leaves null and is reported by the check below.
                    moduleStaticData = _moduleFormatter.Deserialize(moduleData) as ModuleStaticData;
                }

                if (moduleStaticData == null)
                {
                    throw new StaticDataManagerException(Properties.Resources.SDMModuleDataReadFailure, moduleName);
                }

                // Validation and triggers are attached before the module is added to the package,
                // so a failure in either leaves the module unregistered.
                LoadValidationInfo(moduleStaticData);
                LoadTriggers(moduleStaticData);

                packageStaticData.AddModuleStaticData(moduleStaticData);
                // Raised after registration, so handlers can already find the module through its
                // package.
                RaiseModuleStaticDataLoadedEvent(moduleStaticData);
            }
            finally
            {
                ClearProvider();
            }

            return moduleStaticData;
        }

        /// <summary>
        /// Resolves each trigger for the module to its form and entry by name and attaches it to
        /// that entry; the first name that does not resolve throws and stops the remaining triggers
        /// from being attached.
        /// </summary>
        private static void LoadTriggers(ModuleStaticData staticData)
        {

            List<EntryTrigger> triggers = EntryTrigger.GetTriggersForModule(staticData);

            foreach (EntryTrigger trigger in triggers)
            {
                FormStaticData formData = staticData.GetFormStaticData(trigger.FormName);
                if (formData == null)
                {
                    throw new StaticDataManagerException(Properties.Resources.TriggerElementResolutionFailed, "Form", trigger.FormName, trigger.Name);
                }

                EntryStaticData entryData = formData.GetEntryStaticData(trigger.EntryName);
                if (entryData == null)
                {
                    throw new StaticDataManagerException(Properties.Resources.TriggerElementResolutionFailed, "Entry", trigger.EntryName, trigger.Name);
                }

                entryData.AddTrigger(trigger);
            }

        }

        /// <summary>
        /// For each entry, walks its features in order until one decides the validation:
        /// Features.None applies type defaults, and a feature with known ValidationInfo applies
        /// that info and its masks. Features without info are skipped after clearing the masks. For
        /// features [A, B] where only B has info, A clears the masks and is passed over, then B
        /// sets ValidationInfo and masks. An entry with no features keeps its masks untouched.
        /// </summary>
        private void LoadValidationInfo(ModuleStaticData msd)
        {
            string packageName = msd.PackageName;
            // Gets the validation info groups from the runtime resources
            ValidationInfoGroup infoGroup = ValidationInfoGroup.Load(ApplicationServices.Instance.RuntimeResources, packageName);
            
            // With no validation group for the package, every entry keeps the validation data it
            // was deserialized with.
            if(infoGroup == null) 
            {
                return;
            }

            foreach(FormStaticData form in msd) 
            {
                foreach(EntryStaticData entry in form) 
                {
                    foreach(Feature feature in entry.Features)
                    {
                        // Cleared on every feature visited, so the masks left on the entry come
                        // only from the feature that ends the loop.
                        entry.MaskSpecifications.Clear();
                        if(ReferenceEquals(feature, Features.None))
                        {
                            // No Validation feature was found
                            if(entry.IsNumeric)
                            {
                                // If numeric, add the default numeric regex as the Validation Regex
                                entry.ValidationInfo.ValidationRegex = infoGroup.DefaultNumericValidationRegex;
                                // The default masks are expanded to the entry's MaxLength; the
                                // Boolean default below is added as is.
                                entry.MaskSpecifications.Add(EntryStaticData.DefaultNumericMask.CloneExpanded(entry.MaxLength));
                                break;
                            } 
                            else if(entry.EntryType == TypeCode.String)
                            {
                                // Else if just a string, add the default string regex as the Validation regex
                                entry.ValidationInfo.ValidationRegex = infoGroup.DefaultStringValiationRegex;
                                entry.MaskSpecifications.Add(EntryStaticData.DefaultStringMask.CloneExpanded(entry.MaxLength));
                                break;
                            }
                            else if (entry.EntryType == TypeCode.Boolean)
                            {
                                entry.MaskSpecifications.Add(EntryStaticData.DefaultBooleanMask);
                                break;
                            }
                            else
                            {
                                // do nothing since string, numeric, and boolean are the only three datatypes.
                                // This is here to prevent future updates if validation method is removed.
                                break;
                            }
                        }

                        ValidationInfo info = infoGroup.GetValidationInfo(feature);
                        if (info != null)
                        {
                            //Take the first validation info from Feature set. "Normally" there should 
                            //only be one ValidationInfo per type of DataEntry Control.
                            entry.ValidationInfo = info; // Set the Validation Info object in the Entry
                            // Boolean entries take the ValidationInfo but no masks, so their mask
                            // list stays empty after the clear above.
                            if(entry.EntryType == TypeCode.Boolean)
                            {
                                break;
                            }
                            foreach(MaskSpecification mask in info.GetMaskSpecifications())
                            {
                                entry.MaskSpecifications.Add(mask.CloneExpanded(entry.MaxLength));
                            }
                            // Stops at the first feature that has ValidationInfo; later features
                            // are not examined.
                            break;
                        }
                    }
                }
            }
        }

        #region Events

        private void RaiseModuleStaticDataLoadedEvent(ModuleStaticData moduleStaticData)
        {

            // Checks for subscribers first, because invoking an event with none attached would
            // dereference null.
            if (ModuleStaticDataLoaded != null)
            {
                ModuleStaticDataLoadedEventArgs args = new ModuleStaticDataLoadedEventArgs(moduleStaticData, moduleStaticData.AssemblyNames);
                ModuleStaticDataLoaded(this, args);
            }
        }


        #endregion Events


        #region StaticData - using Loader

        private Stream GetModuleData(string packageName, string moduleName)
        {
            // The provider must already be set, which LoadModule ensures by calling InitProvider
            // first.
            Stream moduleData = _dataProvider.GetModuleData(packageName, moduleName);

            // Must copy the stream so that the original stream can be disposed.
            return ReadStreamData(moduleData);
        }

        #endregion StaticData - using Loader
    }

}
