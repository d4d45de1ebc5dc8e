/*
 * Holds the static description of one package and the modules loaded into it, indexed by
 * normalized name and by id. Adding and reading modules go through a single ReaderWriterLock
 * shared by every PackageStaticData instance, so one thread can add a module while others look
 * modules up. AddModuleStaticData sets each module's Parent, which makes the module check that it
 * belongs to this package, before registering it. Location can be read or written as an
 * ElementReference or as its string form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

using FenteDor.Forms.Core;


namespace FenteDor.Forms.StaticData
{
    public class PackageStaticData : StaticDataElement
    {
        #region Fields

        /// <summary>
        /// Static, so all packages share one lock: a writer adding to any package briefly blocks
        /// readers of every package.
        /// </summary>
        private static ReaderWriterLock _lock = new ReaderWriterLock();
        /// <summary>
        /// Timeout in milliseconds for every acquire; ReaderWriterLock throws an
        /// ApplicationException instead of waiting past it.
        /// </summary>
        private const int _lockTimeout = 5000;    // 5 second timeout

        private int _id;

        /// <summary>
        /// The name of the package this data corresponds to.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// The name of the base module associated with the Package
        /// </summary>
        private string _baseModuleName = string.Empty;

        /// <summary>
        /// Keyed by the module's already normalized Name with an ordinal comparer, matching the
        /// normalization done in GetModuleStaticData(string).
        /// </summary>
        private Dictionary<string, ModuleStaticData> _moduleNameList = new Dictionary<string, ModuleStaticData>(StringComparer.Ordinal);
        private Dictionary<int, ModuleStaticData> _moduleIdList = new Dictionary<int, ModuleStaticData>();
        private ElementReference _elementReference;

        #endregion

        #region Constructors

        public PackageStaticData(string name, int id)
        {
            _name = StaticDataElement.NormalizeCase(name);
            _id = id;
            // The location starts as a reference built from the id; Location and LocationAsString
            // can replace it later.
            _elementReference = ElementReference.Create(id);
        }

        #endregion

        #region Public Properties

        #region Basic Info

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string BaseModuleName
        {
            get { return _baseModuleName; }
            set { _baseModuleName = value; }
        }

        public int ModuleCount
        {
            get { return _moduleIdList.Count; }
        }

        public FenteDor.Forms.Core.ElementReference Location
        {
            get { return _elementReference; }
            set { _elementReference = value; }
        }

        public string LocationAsString
        {
            get { return _elementReference.ToString(); }
            // Parses the string back into a reference, so reading and then writing
            // LocationAsString round-trips through ElementReference's text form.
            set { _elementReference = FenteDor.Forms.Core.ElementReference.Parse(value); }
        }


        #endregion

     
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a populated ModuleStactData information object.
        /// This is intended to be called from the deserializer and not from anything else.
        /// </summary>
        /// <param name="staticData">the information object to be added</param>
        public void AddModuleStaticData(ModuleStaticData staticData)
        {
            // The duplicate-name check runs before the writer lock is taken; the inserts
            // themselves happen under it.
            if (_moduleNameList.ContainsKey(staticData.Name))
            {
                throw new ArgumentException("The Package already contains static data the module passed in ");
            }
            _lock.AcquireWriterLock(_lockTimeout);

            try
            {
                // Assigning Parent runs the module's package-name check, so a module from another
                // package throws here before either dictionary is changed.
                staticData.Parent = this;
                _moduleNameList.Add(staticData.Name, staticData);
                _moduleIdList.Add(staticData.Id, staticData);
            }
            finally
            {
                _lock.ReleaseWriterLock();
            }   
        }


        /// <summary>
        /// Gets the ModuleStaticData for the Module with the specified name
        /// </summary>
        /// <param name="name">name of the ModuleStaticData to find.</param>
        /// <returns>the ModuleStaticData information object associated with the name</returns>
        /// <remarks>Gets the ModuleStaticData for the Module with the specified name</remarks>
        public ModuleStaticData GetModuleStaticData( string name )
        {
            name = NormalizeCase( name );
            // Readers share the lock, so lookups run concurrently with each other and wait only
            // while a module is being added.
            _lock.AcquireReaderLock( _lockTimeout );

            try
            {
                ModuleStaticData msd = null;
                if ( _moduleNameList.TryGetValue( name, out msd ) )
                {
                    return msd;
                }

                return null;
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }

        public ModuleStaticData GetModuleStaticData( int id )
        {
            _lock.AcquireReaderLock( _lockTimeout );

            try
            {
                ModuleStaticData msd = null;

                if ( _moduleIdList.TryGetValue( id, out msd ) )
                {
                    return msd;
                }

                return null;
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }

        public Collection<ModuleStaticData> GetModules()
        {
            _lock.AcquireReaderLock( _lockTimeout );
            
            try
            {
                // Builds a new collection under the read lock, so the caller gets a snapshot that
                // later additions do not change; order follows the id dictionary.
                Collection<ModuleStaticData> modules = new Collection<ModuleStaticData>();

                foreach ( ModuleStaticData module in _moduleIdList.Values )
                {
                    modules.Add( module );
                }
                
                return modules;
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }

        public PackageDescriptor GetDescriptor()
        {
            PackageDescriptor desc = new PackageDescriptor();
            desc.PopulateFrom(this);

            return desc;
        }

        #endregion
    }
}
