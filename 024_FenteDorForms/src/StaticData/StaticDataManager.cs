using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

using FenteDor.Forms.Core;



namespace FenteDor.Forms.StaticData
{
	/// <summary>
	/// StaticDataManager.
	/// </summary>
	public sealed class StaticDataManager
	{
		/// <summary>
		/// Package lookups by name ignore case, so "Fed" and "FED" find the same package; lookups
		/// by id go through the second dictionary, and both must always hold the same set of
		/// packages.
		/// </summary>
		private static Dictionary<string, PackageStaticData> _packageListByName = new Dictionary<string, PackageStaticData>(StringComparer.OrdinalIgnoreCase);

		private static Dictionary<int, PackageStaticData> _packageListById = new Dictionary<int, PackageStaticData>();

		/// <summary>
		/// A single entry-link table is shared by every package and is emptied only by Clear.
		/// </summary>
		private static EntryLinkStaticData _entryLink = new EntryLinkStaticData();

		private static StaticDataLoader _loader = new StaticDataLoader();



		/// <summary>
		/// Initializes the <see cref="StaticDataManager"/> instance.
		/// </summary>
		static StaticDataManager()
		{
			// Runs once per AppDomain, before any static member is first used, so every public
			// entry point sees hooked events and a loaded action configuration.
			Init();
		}

		private static bool _initCalled;

		internal static void Init()
		{
			// Init is internal and may also be called directly; this flag keeps the event and
			// AssemblyResolve handlers from being attached twice.
			if (_initCalled == true)
				return;

			AssemblyInitializer.Load();

			// Module-loaded events from the loader are forwarded to this class's public static
			// event, so subscribers never need a reference to the loader.
			_loader.ModuleStaticDataLoaded += new EventHandler<ModuleStaticDataLoadedEventArgs>(OnModuleStaticDataLoadedEvent);

			// Assemblies the runtime cannot find on disk are looked up among the application's
			// runtime resources; see CurrentDomain_AssemblyResolve.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

			Engine.EntryActionConfiguration.LoadConfig();

			_initCalled = true;
		}

        /// <summary>
        /// Once all the module is load it will call and store into package static datas list.
        /// </summary>
        /// <param name="staticData">Name of the static data.</param>
        /// <returns>Package static data.</returns>
        public static PackageStaticData AddPackageStaticData(PackageStaticData staticData)
		{
			// Duplicates are checked by id only; a package with a new id but a name already used
			// still makes the name dictionary's Add throw an ArgumentException.
			if (IsPackageLoaded(staticData.Id))
				throw new StaticDataManagerException("Package {0} has already been added to StaticDataManager", staticData.Name);
#pragma warning disable 612,618
			// The name entry is added first, so if the id Add then throws, the name dictionary is
			// left holding a package the id dictionary lacks.
			_packageListByName.Add(staticData.Name, staticData);
			_packageListById.Add(staticData.Id, staticData);
#pragma warning restore 612,618
			return staticData;
		}

		/// <summary>
		/// Occurs when a new <see cref="ModuleStaticData"/> object is loaded by
		/// the <c>StaticDataManager.</c>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances",
			Justification = "Changed to CA1003--was complaining about strong type of eventargs, which is not good for 4.0")]
		public static event EventHandler<ModuleStaticDataLoadedEventArgs> ModuleStaticDataLoaded;
		/// <summary>
		/// The requested assembly is looked up as a resource named after the full display name plus
		/// ".dll", not after the simple name. Returning null tells the runtime to keep searching,
		/// and ends in a load failure.
		/// </summary>
		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			String assemblyBaseName = args.Name + ".dll";
			IRuntimeResources resources = FenteDor.Forms.Core.ApplicationServices.Instance.RuntimeResources;
			if (resources.ResourceExists(assemblyBaseName) == false)
				return null;
			using (Stream s = resources.GetResourceData(assemblyBaseName))
			{
				byte[] buf = new byte[s.Length];
				// The whole resource is read in a single Read call, so this relies on the resource
				// stream returning every byte at once and having a known Length.
				s.Read(buf, 0, (int)s.Length);
				return Assembly.Load(buf);
			}
		}
		private static void OnModuleStaticDataLoadedEvent(object sender, ModuleStaticDataLoadedEventArgs e)
		{
			// The null check covers the case where nobody has subscribed to ModuleStaticDataLoaded
			// yet.
			if (ModuleStaticDataLoaded != null)
				ModuleStaticDataLoaded(sender, e);
		}



		/// <summary>
		/// Clears the content of the <see cref="StaticDataManager"/> object.
		/// </summary>
		public static void Clear()
		{
			_packageListByName.Clear();
			_packageListById.Clear();
			_entryLink.Clear();
		}

		/// <summary>
		/// Returns only modules whose descriptor is marked available, from every descriptor whose
		/// name matches without regard to case; an unknown package gives an empty list, not null.
		/// </summary>
		public static ICollection<ModuleDescriptor> GetAvailableModules(String packageName)
		{
			List<ModuleDescriptor> availModules = new List<ModuleDescriptor>();

			PackageInformation pi = PackageInformation.Load();
			foreach (PackageDescriptor pd in pi.Descriptors)
				if (String.Compare(pd.Name, packageName, StringComparison.OrdinalIgnoreCase) == 0)
					foreach (ModuleDescriptor md in pd)
						if (md.Available)
							availModules.Add(md);
			return availModules;
		}

		/// <summary>
		/// Loads all available modules.
		/// </summary>
		public static void LoadAvailableModules()
		{
			// The loader keeps its provider open across the many module loads below, and the
			// finally block always releases it, even when a load throws.
			_loader.RetainProvider = true;
			try
			{
				// find all packages and iterate through each
				PackageInformation pkgInfo = PackageInformation.Load();
				foreach (PackageDescriptor pkgDescriptor in pkgInfo.Descriptors)
				{
					// if this package has a "base module" specified
					ModuleDescriptor baseDescriptor = pkgDescriptor.GetBaseModule();

					// Packages with no base module are skipped entirely, along with all their
					// other modules.
					if (baseDescriptor != null)
					{
						// and if the package/module isn't already loaded
						// Cache all modules available rather than just the base, this
						// way we have all package/module information available when needed.
						if (IsModuleLoaded(pkgDescriptor.Name, baseDescriptor.Name) == false)
							LoadModule(pkgDescriptor.Name, baseDescriptor.Name);

						// The base module is loaded first, so the package's static data exists
						// before its other modules are added to it.
						foreach (ModuleDescriptor mDescriptor in pkgDescriptor)
						{
							// if this module is either the base module (or it is not available), 
							// it doesn't need to be loaded.
							if (mDescriptor.Available == false || mDescriptor.IsBaseModule == true)
								continue;

							// LoadModule checks for itself and skips a module that is already
							// loaded.
							LoadModule(pkgDescriptor.Name, mDescriptor.Name);
						}
					}
				}
			}
			finally
			{
				_loader.RetainProvider = false;
				_loader.ClearProvider();
			}
		}

		/// <summary>
		/// Determines if the named package has been loaded.
		/// </summary>
		/// <param name="packageName">Name.</param>
		public static bool IsPackageLoaded(String packageName)
		{
			return _packageListByName.ContainsKey(packageName);
		}

		/// <summary>
		/// Determines if the package ID has been loaded.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		public static bool IsPackageLoaded(int packageId)
		{
			return _packageListById.ContainsKey(packageId);
		}

		/// <summary>
		/// Determines if the named module in the named package has been loaded.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		public static bool IsModuleLoaded(String packageName, String moduleName)
		{
			// This overload calls the name-based GetPackageStaticData, which loads the package if
			// it is missing, so checking a module can trigger a package load.
			PackageStaticData packageData = GetPackageStaticData(packageName);
			if (packageData == null)
				return false;
			return (packageData.GetModuleStaticData(moduleName) != null);
		}

		/// <summary>
		/// Determines if the package-ID and module-ID have been loaded.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		public static bool IsModuleLoaded(int packageId, int moduleId)
		{
			// Lookup by id never loads anything; an unknown id just gives false.
			PackageStaticData packageData = GetPackageStaticData(packageId);
			if (packageData == null)
				return false;
			return (packageData.GetModuleStaticData(moduleId) != null);
		}

		/// <summary>
		/// Determines if the named module is available on the client. If
		/// <c>StaticDataManager.IgnoreModuleAvailability</c> is true, this 
		/// always returns True.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		public static bool IsModuleAvailable(String packageName, String moduleName)
		{
			// When this override is set, even a package with no descriptor is reported as
			// available.
			if (IgnoreModuleAvailability == true)
				return true;

			PackageDescriptor pd = PackageInformation.GetDescriptor(packageName);
			if (pd == null)
				return false;
			else
				return pd.GetIsModuleAvailable(moduleName);
		}

		/// <summary>
		/// Simple shortcut to return the element type of an entry.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		/// <param name="formName">Name.</param>
		/// <param name="entryName">Name.</param>
		public static TypeCode GetEntryType(String packageName, String moduleName, String formName, String entryName)
		{
			EntryStaticData esd = StaticDataManager.GetEntryStaticData(packageName, moduleName, formName, entryName);
			if (esd == null)
				return TypeCode.Empty;
			return esd.EntryType;
		}

		/// <summary>
		/// Simple shortcut to return the element type.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <param name="formId">Form ID.</param>
		/// <param name="entryId">Entry ID.</param>
		public static TypeCode GetEntryType(int packageId, int moduleId, int formId, int entryId)
		{
			EntryStaticData esd = StaticDataManager.GetEntryStaticData(packageId, moduleId, formId, entryId);
			if (esd == null)
				return TypeCode.Empty;
			return esd.EntryType;
		}

		/// <summary>
		/// Returns the package static data with the given name, loading it if necessary.
		/// </summary>
		/// <param name="name">Name.</param>
		public static PackageStaticData GetPackageStaticData(String name)
		{
			// If LoadPackage does not register the name, the indexer throws KeyNotFoundException
			// instead of returning null, so callers' null checks on the result never fire for that
			// case.
			if (IsPackageLoaded(name) == false)
				LoadPackage(name);
			return _packageListByName[name];
		}

		/// <summary>
		/// Returns the package static data with the given ID. 
		/// </summary>
		/// <param name="id">ID.</param>
		public static PackageStaticData GetPackageStaticData(int id)
		{
			// find the package by id
			PackageStaticData psd;
			// TryGetValue leaves psd null for an unknown id; no load is attempted, because an id
			// alone cannot name a package to fetch.
			_packageListById.TryGetValue(id, out psd);
			return psd;
		}

		/// <summary>
		/// Returns the module with the given package and module names, loading
		/// it if necessary.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		public static ModuleStaticData GetModuleStaticData(String packageName, String moduleName)
		{
			PackageStaticData packageData = GetPackageStaticData(packageName);
			if (packageData == null)
				return null;
			return packageData.GetModuleStaticData(moduleName);
		}

		/// <summary>
		/// Returns the module with the given package and module IDs; loads the package if
		/// necessary.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		public static ModuleStaticData GetModuleStaticData(int packageId, int moduleId)
		{
			PackageStaticData packageData = GetPackageStaticData(packageId);
			if (packageData == null)
				return null;
			return packageData.GetModuleStaticData(moduleId);
		}

		/// <summary>
		/// Returns the form from the given reference, loading the necessary package
		/// and module data if needed.
		/// </summary>
		/// <param name="reference">Reference.</param>
		public static FormStaticData GetFormStaticData(ElementReference reference)
		{
			// A null reference gives null, but a reference with no form part throws, so callers
			// can tell a missing reference from one that is too coarse.
			if (reference == null)
				return null;

			if (reference.HasFormData == false)
				throw new ArgumentException("The passed Reference value must have Form information.", "reference");

			return GetFormStaticData(reference.PackageId, reference.ModuleId, reference.FormId);
		}

		/// <summary>
		/// Returns the named form from the named package and module, loading the module 
		/// if necessary.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		/// <param name="formName">Name.</param>
		public static FormStaticData GetFormStaticData(String packageName, String moduleName, String formName)
		{
			ModuleStaticData moduleData = GetModuleStaticData(packageName, moduleName);
			if (moduleData == null)
				return null;
			return moduleData.GetFormStaticData(formName);
		}

		/// <summary>
		/// Returns the form with the given package, module, and form IDs, loading
		/// data from the server if needed.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <param name="formId">Form ID.</param>
		public static FormStaticData GetFormStaticData(int packageId, int moduleId, int formId)
		{
			ModuleStaticData moduleData = GetModuleStaticData(packageId, moduleId);
			if (moduleData == null)
				return null;
			return moduleData.GetFormStaticData(formId);
		}

		/// <summary>
		/// Returns the named entry from the named package, module, and form, loading the
		/// entry data from the server if needed.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		/// <param name="formName">Name.</param>
		/// <param name="entryName">Name.</param>
		public static EntryStaticData GetEntryStaticData(String packageName, String moduleName, String formName, String entryName)
		{
			FormStaticData formData = GetFormStaticData(packageName, moduleName, formName);
			if (formData == null)
				return null;
			return formData.GetEntryStaticData(entryName);
		}

		/// <summary>
		/// Returns the entry with the given package, module, form, and entry IDs. If any
		/// of the components haven't been loaded yet, it'll go grab that data from the
		/// server.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <param name="formId">Form ID.</param>
		/// <param name="entryId">Entry ID.</param>
		public static EntryStaticData GetEntryStaticData(int packageId, int moduleId, int formId, int entryId)
		{
			FormStaticData formData = GetFormStaticData(packageId, moduleId, formId);
			if (formData == null)
				return null;
			return formData.GetEntryStaticData(entryId);
		}

		/// <summary>
		/// Returns the entry static data referred to by the given reference. This may cause the
		/// static data to be loaded from the server, if it wasn't loaded before.
		/// </summary>
		/// <param name="reference">Reference.</param>
		public static EntryStaticData GetEntryStaticData(ElementReference reference)
		{
			// An entry lookup on a reference without entry data gives null rather than throwing,
			// unlike GetFormStaticData.
			if (reference.HasEntryData == false)
				return null;
			return GetEntryStaticData(reference.PackageId, reference.ModuleId, reference.FormId, reference.EntryId);
		}

		/// <summary>
		/// Returns the EntryLinkStaticData object.
		/// </summary>
		public static EntryLinkStaticData GetEntryLinkStaticData()
		{
			return _entryLink;
		}

		/// <summary>
		/// Returns the ID for the named package.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <returns>The ID, or null if the package hasnt been loaded.</returns>
		public static int? PackageNameToId(String packageName)
		{
			// Resolving a name can load the package, so the null branch is reached only if loading
			// returns null without throwing.
			PackageStaticData psd = GetPackageStaticData(packageName);
			if (psd == null)
				return null;
			return psd.Id;
		}

		/// <summary>
		/// Returns the name of the package with the given id.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <returns>The name, or an empty string if the package hasnt been loaded.</returns>
		public static string PackageIdToName(int packageId)
		{
			PackageStaticData psd = GetPackageStaticData(packageId);
			if (psd == null)
				return String.Empty;
			return psd.Name;
		}

		/// <summary>
		/// Returns the ID for the named module.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleName">Name.</param>
		/// <returns>The ID, or null if either the package or module hasnt been loaded.</returns>
		public static int? ModuleNameToId(int packageId, String moduleName)
		{
			PackageStaticData packageData = GetPackageStaticData(packageId);
			if (packageData == null)
				return null;
			ModuleStaticData moduleData = packageData.GetModuleStaticData(moduleName);
			if (moduleData == null)
				return null;
			return moduleData.Id;
		}

		/// <summary>
		/// Returns the ID for the named module.
		/// </summary>
		/// <param name="packageName">Package name.</param>
		/// <param name="moduleName">Name.</param>
		/// <returns>The ID, or null if either the package or module hasnt been loaded.</returns>
		public static int? ModuleNameToId(String packageName, String moduleName)
		{
			ModuleStaticData moduleData = GetModuleStaticData(packageName, moduleName);
			if (moduleData == null)
				return null;
			return moduleData.Id;
		}

		/// <summary>
		/// Returns the name of the module with the given id.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <returns>The name, or an empty string if the package/module hasnt been loaded.</returns>
		public static string ModuleIdToName(int packageId, int moduleId)
		{
			ModuleStaticData moduleData = GetModuleStaticData(packageId, moduleId);
			if (moduleData == null)
				return String.Empty;
			return moduleData.Name;
		}

		/// <summary>
		/// Returns the name of the module with the given id.
		/// </summary>
		/// <param name="packageName">Package name.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <returns>The name, or an empty string if the package/module hasnt been loaded.</returns>
		public static string ModuleIdToName(String packageName, int moduleId)
		{
			PackageStaticData packageData = GetPackageStaticData(packageName);
			if (packageData == null)
				return String.Empty;
			ModuleStaticData moduleData = packageData.GetModuleStaticData(moduleId);
			if (moduleData == null)
				return String.Empty;
			return moduleData.Name;
		}

		/// <summary>
		/// Returns the ID for the named form.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <param name="formName">Name.</param>
		/// <returns>The ID, or null if either the package/module hasnt been loaded.</returns>
		public static int? FormNameToId(int packageId, int moduleId, String formName)
		{
			ModuleStaticData moduleData = GetModuleStaticData(packageId, moduleId);
			if (moduleData == null)
				return null;
			FormStaticData formData = moduleData.GetFormStaticData(formName);
			if (formData == null)
				return null;
			return formData.Id;
		}

		/// <summary>
		/// Returns the ID for the named form.
		/// </summary>
		/// <param name="packageName">Package name.</param>
		/// <param name="moduleName">Module Name.</param>
		/// <param name="formName">Form name.</param>
		/// <returns>The ID, or null if either the package/module hasnt been loaded.</returns>
		public static int? FormNameToId(String packageName, String moduleName, String formName)
		{
			FormStaticData formData = GetFormStaticData(packageName, moduleName, formName);
			if (formData == null)
				return null;
			return formData.Id;
		}

		/// <summary>
		/// Returns the named form.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <param name="formId">Form ID.</param>
		/// <returns>The name, or an empty string if the form hasnt been loaded.</returns>
		public static string FormIdToName(int packageId, int moduleId, int formId)
		{
			FormStaticData formData = GetFormStaticData(packageId, moduleId, formId);
			if (formData == null)
				return String.Empty;
			return formData.Name;
		}

		/// <summary>
		/// Returns the name of the form with the given id. 
		/// </summary>
		/// <param name="packageName">Package name.</param>
		/// <param name="moduleName">Module name.</param>
		/// <param name="formId">Form ID.</param>
		/// <returns>The name, or an empty string if the form hasnt been loaded.</returns>
		public static string FormIdToName(String packageName, String moduleName, int formId)
		{
			ModuleStaticData moduleData = GetModuleStaticData(packageName, moduleName);
			if (moduleData == null)
				return String.Empty;
			FormStaticData formData = moduleData.GetFormStaticData(formId);
			if (formData == null)
				return String.Empty;
			return formData.Name;
		}

		/// <summary>
		/// Returns the ID of the named entry.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <param name="formId">Form ID.</param>
		/// <param name="entryName">Name.</param>
		/// <returns>The ID, or null if the entry hasnt been loaded.</returns>
		public static int? EntryNameToId(int packageId, int moduleId, int formId, string entryName)
		{
			FormStaticData formData = GetFormStaticData(packageId, moduleId, formId);
			if (formData == null)
				return null;
			EntryStaticData entryData = formData.GetEntryStaticData(entryName);
			if (entryData == null)
				return null;
			return entryData.Id;
		}

		/// <summary>
		/// Returns the ID of the named entry.
		/// </summary>
		/// <param name="packageName">Package name.</param>
		/// <param name="moduleName">Module name.</param>
		/// <param name="formName">Form name.</param>
		/// <param name="entryName">Entry name.</param>
		/// <returns>The ID, or null if the entry hasnt been loaded.</returns>
		public static int? EntryNameToId(String packageName, String moduleName, String formName, string entryName)
		{
			EntryStaticData entryData = GetEntryStaticData(packageName, moduleName, formName, entryName);
			if (entryData == null)
				return null;
			return entryData.Id;
		}

		/// <summary>
		/// Returns the named entry.
		/// </summary>
		/// <param name="packageId">Package ID.</param>
		/// <param name="moduleId">Module ID.</param>
		/// <param name="formId">Form ID.</param>
		/// <param name="entryId">Entry ID.</param>
		/// <returns>The name, or an empty string if the entry hasnt been loaded.</returns>
		public static string EntryIdToName(int packageId, int moduleId, int formId, int entryId)
		{
			EntryStaticData entryData = GetEntryStaticData(packageId, moduleId, formId, entryId);
			if (entryData == null)
				return String.Empty;
			return entryData.Name;
		}

		/// <summary>
		/// Returns the named entry.
		/// </summary>
		/// <param name="packageName">Package name.</param>
		/// <param name="moduleName">Module name.</param>
		/// <param name="formName">Form name.</param>
		/// <param name="entryId">Entry ID.</param>
		/// <returns>The name, or an empty string if the entry hasnt been loaded.</returns>
		public static string EntryIdToName(String packageName, String moduleName, String formName, int entryId)
		{
			FormStaticData formData = GetFormStaticData(packageName, moduleName, formName);
			if (formData == null)
				return String.Empty;
			EntryStaticData entryData = formData.GetEntryStaticData(entryId);
			if (entryData == null)
				return String.Empty;
			return entryData.Name;
		}

		/// <summary>
		/// Converts the specified package, module, form, and entry names
		/// int the equivalent ElementReference representation.
		/// </summary>
		public static ElementReference NamesToElementReference(String packageName, String moduleName, String formName, String entryName)
		{
			// An unloaded package is never loaded here. The reference is resolved as deep as the
			// names allow: for example, a valid package and module with an unknown form give a
			// reference holding only those two ids.
			if (IsPackageLoaded(packageName) == true)
			{
				// loaded so just convert names to ids
				PackageStaticData package = GetPackageStaticData(packageName);
				ModuleStaticData module = package.GetModuleStaticData(moduleName);

				if (module == null)
					return ElementReference.Create(package.Id);

				FormStaticData form = module.GetFormStaticData(formName);
				if (form == null)
					return ElementReference.Create(package.Id, module.Id);

				EntryStaticData entry = form.GetEntryStaticData(entryName);
				if (entry == null)
					return ElementReference.Create(package.Id, module.Id, form.Id);

				return ElementReference.Create(package.Id, module.Id, form.Id, entry.Id);
			}

			// for an unloaded package we don't know the id, so return an empty reference
			return ElementReference.Create();
		}

		/// <summary>
		/// Returns a textual representation of the given reference value.
		/// </summary>
		/// <param name="reference"></param>
		public static String ToString(ElementReference reference)
		{
			// Each unresolved level shows as "???", so the text stays readable for ids that are
			// not loaded. Example: "[PKG:MOD:FORM(1):LINE1(2)]", with the form and entry copy
			// numbers in the brackets.
			String packageName = PackageIdToName(reference.PackageId);
			if (packageName.Length == 0) packageName = "???";
			if (reference.IsPackageElement == true)
			{
				// Every variant is upper-cased with invariant culture, so the output is the same
				// on every machine locale.
				return String.Format(CultureInfo.InvariantCulture, "[{0}]", packageName).ToUpperInvariant();
			}

			String moduleName = ModuleIdToName(reference.PackageId, reference.ModuleId);
			if (moduleName.Length == 0) moduleName = "???";
			if (reference.IsModuleElement == true)
			{
				return String.Format(CultureInfo.InvariantCulture, "[{0}:{1}]", packageName, moduleName).ToUpperInvariant();
			}

			String formName = FormIdToName(reference.PackageId, reference.ModuleId, reference.FormId);
			if (formName.Length == 0) formName = "???";
			if (reference.IsFormElement == true)
			{
				return String.Format(CultureInfo.InvariantCulture, "[{0}:{1}:{2}({3})]", packageName, moduleName, formName, reference.FormCopy).ToUpperInvariant();
			}

			String entryName = EntryIdToName(reference.PackageId, reference.ModuleId, reference.FormId, reference.EntryId);
			if (entryName.Length == 0) entryName = "???";
			return String.Format(CultureInfo.InvariantCulture, "[{0}:{1}:{2}({3}):{4}({5})]", packageName, moduleName, formName, reference.FormCopy, entryName, reference.EntryCopy).ToUpperInvariant();
		}

		/// <summary>
		/// If the named module hasn't been loaded yet, go grab it. This can be
		/// used if you want to avoid the check code yourself.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		public static void EnsureModuleIsLoaded(String packageName, String moduleName)
		{
			if (IsModuleLoaded(packageName, moduleName) == false)
				LoadModule(packageName, moduleName);
		}

		/// <summary>
		/// Loads the data for the named module.
		/// </summary>
		/// <param name="packageName">Name.</param>
		/// <param name="moduleName">Name.</param>
		public static void LoadModule(String packageName, String moduleName)
		{
			// GetPackageStaticData loads the package first, so the module always has a package to
			// attach to.
			PackageStaticData psd = GetPackageStaticData(packageName);
			if (psd.GetModuleStaticData(moduleName) == null)
				_loader.LoadModule(packageName, moduleName);
		}

		/// <summary>
		/// Loads the data for the package with the given name.
		/// </summary>
		/// <param name="packageName">Name.</param>
		public static void LoadPackage(String packageName)
		{
			if (IsPackageLoaded(packageName) == false)
				_loader.LoadPackage(packageName);
		}

		/// <summary>
		/// Returns an enumeration of all currently loaded packages.
		/// </summary>
		public static ICollection<PackageStaticData> GetAllPackageStaticDataItems()
		{
			// Returns a snapshot, so callers can enumerate it while packages are added or Clear is
			// called.
			return new List<PackageStaticData>(_packageListByName.Values);
		}

		/// <summary>
		/// Static and process-wide; setting it changes IsModuleAvailable for every caller.
		/// </summary>
		private static bool _ignoreModuleAvailability;

		/// <summary>
		/// Used when the application always wants to ignore checking
		/// module availability on the client.
		/// </summary>
		public static bool IgnoreModuleAvailability
		{
			get { return _ignoreModuleAvailability; }
			set { _ignoreModuleAvailability = value; }
		}
    }
}
