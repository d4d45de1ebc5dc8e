/*
 * Holds the static description of one module within a package: its forms, indexed by normalized
 * name and by id and also kept in a list in insertion order, plus the assembly names, form groups
 * and primary or scratchpad form settings the module declares. AddFormStaticData links each form
 * back to this module and registers it in all three collections. The package sets Parent when the
 * module is added, and the setter rejects a package whose name differs from PackageName.
 * LoadAssemblies makes sure every named assembly is present in the current AppDomain, loading any
 * that are missing.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Globalization;

using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;

namespace FenteDor.Forms.StaticData
{
    [DebuggerDisplay("ModuleStaticData( Name:{Name} )")]
    public class ModuleStaticData : StaticDataElement, IEnumerable<FormStaticData>, IDescribable<ModuleDescriptor>
    {

        private int _id;

        /// <summary>
        /// Name of the Module
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Name of the package this Module belongs to.
        /// </summary>
        private string _packageName = string.Empty;
        private PackageStaticData _parent;
        private Collection<string> _assemblyNames = new Collection<string>();
        /// <summary>
        /// Insertion-ordered list of the forms; enumeration walks this list, while lookups use the
        /// two dictionaries.
        /// </summary>
        private List<FormStaticData> _formsList = new List<FormStaticData>();
        /// <summary>
        /// Keyed by the form's Name, which FormStaticData has already normalized, and compared
        /// ordinally, so GetFormStaticData(string) must normalize its argument to match.
        /// </summary>
        private Dictionary<string, FormStaticData> _formNameList = new Dictionary<string, FormStaticData>(StringComparer.Ordinal);
        private Dictionary<int, FormStaticData> _formIdList = new Dictionary<int, FormStaticData>();
        private FormGroupInfoArray _formGroups;
        private string _scratchPadFormName = string.Empty;
        private ElementReference _elementReference;
        private string _primaryFormName = string.Empty;
        private string _primaryEntryName = string.Empty;

        #region Constructors

        /// <summary>
        /// Both names are required and stored normalized; a null for either throws before any field
        /// is set.
        /// </summary>
        public ModuleStaticData( string packageName, string name, int id )
        {
            if ( packageName == null )
            {
                throw new ArgumentNullException( "packageName" );
            }
            if ( name == null )
            {
                throw new ArgumentNullException( "name" );
            }

            _packageName = NormalizeCase( packageName );
            _name = NormalizeCase( name );
            _id = id;
        }

        #endregion
        #region Public Properties

        #region Basic Info

        /// <summary>
        /// The name of the module this data corresponds to.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Id assigned to the module.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the names of all the asemblies associated with this Module.
        /// </summary>
        public Collection<string> AssemblyNames
        {
            get { return _assemblyNames; }
            set { _assemblyNames = value; }
        }

        /// <summary>
        /// Gets or sets the name of the package this Module belongs to.
        /// </summary>
        public string PackageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        /// <summary>
        /// The parent PackageStaticData this module is associated with
        /// </summary>
        /// <remarks>
        /// This will be null until the containing class calls our Parent set
        /// method as part of the initialization process.
        /// </remarks>
        public PackageStaticData Parent
        {
            get { return _parent; }
            set
            {

                // Package names are compared ignoring case, so a package named "Tax" accepts a
                // module created with "TAX". A null value is let through to detach the module.
                if (value != null && (string.Compare(value.Name, _packageName, StringComparison.OrdinalIgnoreCase) != 0))
                {
                    throw new StaticDataManagerException("Attempt to assign a Module {0} to a parent in a different Package {1}.", _name, _packageName);
                }

                _parent = value;
            }
        }

        #endregion

        #region Additional Info

        public bool IsBaseModule
        {
            // Reads Parent.BaseModuleName, so this needs Parent to have been assigned first; the
            // comparison ignores case.
            get { return string.Compare(_name, Parent.BaseModuleName, StringComparison.OrdinalIgnoreCase) == 0; }
        }

        public FormGroupInfoArray FormGroups
        {
            get { return _formGroups; }

            set
            {
                _formGroups = value;
            }
        }

        public ElementReference Reference
        {
            get { return _elementReference; }
            set { _elementReference = value; }
        }

        public string ScratchPadFormName
        {
            get { return _scratchPadFormName; }

            set { _scratchPadFormName = value; }
        }

        public string PrimaryFormName
        {
            get { return _primaryFormName; }

            set { _primaryFormName = value; }
        }

        public string PrimaryEntryName
        {
            get { return _primaryEntryName; }

            set { _primaryEntryName = value; }
        }

        #endregion

        #endregion

        #region Public Methods

        public void AddFormStaticData(FormStaticData staticData)
        {
            // Duplicates are detected by name only; a form whose id is already present but whose
            // name is new is rejected by the id dictionary's Add after the name dictionary has
            // taken it.
            if (_formNameList.ContainsKey(staticData.Name))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The Module {0} already contains data for Form {1}", Name, staticData.Name));
            }

            // Parent is set before insertion so that any form retrieved from this module already
            // points back to it.
            staticData.Parent = this;
            _formNameList.Add(staticData.Name, staticData);
            _formIdList.Add(staticData.Id, staticData);
            _formsList.Add(staticData);
        }

        public FormStaticData GetFormStaticData(string name)
        {
            // Mirrors the normalization applied to form names at construction, so the ordinal
            // dictionary lookup finds the stored key.
            name = NormalizeCase(name);

            FormStaticData fsd = null;

            if (_formNameList.TryGetValue(name, out fsd))
            {
                return fsd;
            }

            return null;
        }

        public ICollection<FormStaticData> GetFormStaticData()
        {
            // Returns a fresh list, so callers can modify it without affecting the module; its
            // order follows the id dictionary, not the order forms were added.
            return new List<FormStaticData>(_formIdList.Values);
        }

        public FormStaticData GetFormStaticData(int id)
        {
            FormStaticData fsd = null;

            if (_formIdList.TryGetValue(id, out fsd))
            {
                return fsd;
            }

            return null;
        }

        public FormGroupInfo GetFormGroupInfoByGroupId(int groupId)
        {
            // Passes the group id straight to the FormGroupInfoArray indexer; whatever that
            // indexer does for an unknown id is what the caller gets.
            return _formGroups[groupId];
        }

        public FormGroupInfo GetFormGroupInfoByFormId(int formId)
        {
            FormGroupInfo formGroupInfo = null;
            FormStaticData formStaticData = GetFormStaticData(formId);

            // A FormGroupId of 0 means the form belongs to no group, so null is returned; any
            // other value is looked up in _formGroups. The form id must exist, since the result of
            // GetFormStaticData is used without a null check.
            if (formStaticData.FormGroupId != 0)
            {
                formGroupInfo = _formGroups[formStaticData.FormGroupId];
            }
            return formGroupInfo;
        }

        #region Overrides

        /// <summary>
        /// Enumerates in insertion order through _formsList, unlike GetFormStaticData(), which
        /// follows dictionary order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (FormStaticData fsd in _formsList)
            {
                yield return fsd;
            }
        }

        #endregion


        IEnumerator<FormStaticData> IEnumerable<FormStaticData>.GetEnumerator()
        {
            foreach (FormStaticData fsd in _formsList)
            {
                yield return fsd;
            }
        }

        /// <summary>
        /// Creates a ModuleDescriptor using information in this instance.
        /// </summary>
        public ModuleDescriptor GetDescriptor()
        {
            ModuleDescriptor desc = new ModuleDescriptor();
            desc.PopulateFrom(this);

            return desc;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Does nothing for a null or empty name; otherwise compares the simple name of each
        /// assembly already in the AppDomain, ignoring case, and loads by name only when none
        /// matches.
        /// </summary>
        private void LoadAssembly( string assemblyName )
        {
            if ( string.IsNullOrEmpty(assemblyName) )
            {
                return;
            }

            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

            foreach ( Assembly assembly in assemblies )
            {
                if ( string.Compare( assembly.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase ) == 0 )
                {
                    // Already loaded, bail... we found them.
                    return;
                }
            }
            //If we didn't find it in the assemblies make sure, the assembly is loaded into the app domain.
            Assembly.Load(assemblyName);
        }

        internal void LoadAssemblies()
        {
            // The early return on an empty collection gives the same result as the loop below
            // running zero times.
            if ( AssemblyNames.Count == 0 )
            {
                return;
            }

            foreach ( string assemblyName in AssemblyNames )
            {
                LoadAssembly( assemblyName );
            }
        }

        #endregion
    }

    /// <summary>
    /// Event data for a freshly loaded module, carrying the module and its own copy of the assembly
    /// names.
    /// </summary>
    public class ModuleStaticDataLoadedEventArgs : EventArgs
    {
        private ModuleStaticData _staticData;
        private List<string> _assemblyNames = new List<string>();

        public ModuleStaticDataLoadedEventArgs(ModuleStaticData staticData, IEnumerable<string> assemblyNames)
        {
            _staticData = staticData;
            // Copies the names into a private list, so later changes to the module's AssemblyNames
            // do not show up in these arguments.
            _assemblyNames.AddRange(assemblyNames);
        }

        public ModuleStaticData StaticData
        {
            get { return _staticData; }
        }

        public ICollection<string> AssemblyNames
        {
            get { return _assemblyNames; }
        }
    }
}
