using System;
using System.Collections.Generic;
using System.IO;
using FenteDor.Forms.Core;
using FenteDor.Forms.Serialization;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.CarryForward
{
	/// <summary>
	/// Default carry-forward step. It maps each prior entry through the mapping table into
	/// ConvertedData and creates any modules and forms an entry needs. It then drops every module
	/// except the package's base module. Subclasses change behaviour through the virtual hooks.
	/// </summary>
	public class CarryForwardPipelineStep : IPipelineStep<CarryForwardPipelineContext>
	{
		/// <summary>
		/// Keyed by LoadId, and rebuilt on every Execute.
		/// </summary>
		private Dictionary<int, FormSerializationData> _sourceFormLookup = new Dictionary<int, FormSerializationData>();
		private MappingTable _mappings;
		private BinderSerializationData _priorData;
		private BinderSerializationData _newData;

		/// <summary>
		/// Mapping table for this instance
		/// </summary>
		protected MappingTable Mappings
		{
			get { return _mappings; }
		}

		/// <summary>
		/// Prior Year Serialized Form Graph
		/// </summary>
		protected BinderSerializationData PriorData
		{
			get { return _priorData; }
		}

		/// <summary>
		/// New Serialized Form Graph
		/// </summary>
		protected BinderSerializationData NewData
		{
			get { return this._newData; }
		}

		/// <summary>
		/// Execute the carry forward step
		/// </summary>
		/// <param name="context">Context for carr forward</param>
		public void Execute(CarryForwardPipelineContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			// Checked before the mapping table is loaded, because loading reads the prior package
			// name and modules.
			if (context.PriorData == null)
				throw new CarryForwardException(Properties.Resources.ProformaContextNoPriorData);

			// first load the mapping data for the prior data 
			_mappings = LoadMappingTable(context.PriorData, context.BinderType);

			// The base LoadMappingTable returns an empty table rather than null, so this fires
			// only for an override that returns null.
			if (_mappings == null)
				throw new CarryForwardException(Properties.Resources.ProformaMappingTableLoadFailed);

			// Set before the hooks and helpers run, because they read PriorData and NewData rather
			// than the context.
			this._priorData = context.PriorData;
			this._newData = context.ConvertedData;

			// do the style of proforma we use, everything based on the pipeline
			PrepareImport(context.PriorData);

			// Built after PrepareImport and after the form sort, so forms changed by the hook are
			// included.
			this.BuildSourceFormLookup();

			ImportBinderData(context.ConvertedData, context.PriorData);

			ICollection<Mapping> maps;
			// Prior entries with no mapping are not carried forward.
			foreach (EntrySerializationData esd in context.PriorData.EntryInfo)
			{
				maps = Mappings.GetMappings(esd);
				if (maps.Count > 0)
					ImportEntry(esd, maps);
			}

			// Runs last, so module removal also covers forms and entries added by the mappings.
			FinalizeImport(context.ConvertedData, context.PriorData);
		}

		private void BuildSourceFormLookup()
		{
			// Cleared so that a second Execute on the same instance does not fail on keys left
			// from the first.
			_sourceFormLookup.Clear();

			this.PriorData.SortForms();

			foreach (FormSerializationData formData in PriorData.FormInfo)
			{
				// Dictionary.Add throws ArgumentException if two prior forms share a LoadId.
				_sourceFormLookup.Add(formData.LoadId, formData);
			}
		}

		public void AddDestinationForm(FormSerializationData formData)
		{
			this.NewData.Add(formData);
		}

		private FormSerializationData GetSourceForm(EntrySerializationData sourceEntry)
		{
			// Throws KeyNotFoundException when no prior form has the entry's FormLoadId.
			return _sourceFormLookup[sourceEntry.FormLoadId];
		}

		/// <summary>
		/// Module and form names match case-insensitively, while the copy must be equal. Returns
		/// the first match, or null for a null list or no match.
		/// </summary>
		private FormSerializationData GetMatchingFormFromList(IEnumerable<FormSerializationData> formList, string moduleName, string formName, int formCopy)
		{
			if (formList == null)
				return null;

			foreach (FormSerializationData fsd in formList)
			{
				if (String.Compare(fsd.ModuleName, moduleName, StringComparison.OrdinalIgnoreCase) == 0 &&
					String.Compare(fsd.FormName, formName, StringComparison.OrdinalIgnoreCase) == 0 &&
					fsd.FormCopy == formCopy)
				{
					return fsd;
				}
			}

			return null;
		}

		private bool IsDestinationFormPresent(string moduleName, string formName, int formCopy)
		{
			return (GetMatchingFormFromList(this.NewData.FormInfo, moduleName, formName, formCopy) != null);
		}

		/// <summary>
		/// Only module, form and form copy are compared; entry names play no part.
		/// </summary>
		private static bool SourceAndDestinationAreTheSame(EntrySerializationData source, EntrySerializationData destination)
		{
			return (String.Compare(source.ModuleName, destination.ModuleName, StringComparison.OrdinalIgnoreCase) == 0 &&
				String.Compare(source.FormName, destination.FormName, StringComparison.OrdinalIgnoreCase) == 0 &&
				source.FormCopy == destination.FormCopy);
		}

		/// <summary>
		/// Ensures that the destination module and form exist in NewData before the entry is added.
		/// If the form already exists, its parents are not rechecked.
		/// </summary>
		private void EnsureRequiredElementsArePresent(EntrySerializationData sourceEntry, EntrySerializationData destinationEntry, Mapping mapping)
		{
			string moduleName = destinationEntry.ModuleName;
			string formName = destinationEntry.FormName;
			int formCopy = destinationEntry.FormCopy;

			// the module is easy to check, if it's not present, add it
			this.NewData.AddModuleIfNeeded(moduleName);

			// A form missing from NewData is created in one of three ways: copied from the source
			// with its whole parent chain, placed under the mapping's explicit parent, or added as
			// a root form.
			if (!IsDestinationFormPresent(moduleName, formName, formCopy))
			{
				// if the source and destination are the same then {1) we know the 
				// source is valid, and 2) we need to add all parents}
				if (SourceAndDestinationAreTheSame(sourceEntry, destinationEntry))
				{
					FormSerializationData sourceFormData = GetSourceForm(sourceEntry);
					FormSerializationData newFormData = AddRequiredForms(sourceFormData);

					this.AddDestinationForm(newFormData);
				}
				else if (mapping.HasParentSpecified)  // no, we have an explicit parent
				{
					// now add the parent form first
					if (!IsDestinationFormPresent(mapping.ToParentModuleName, mapping.ToParentFormName, 1))
					{
						// An explicit parent is always created and looked up as copy 1.
						FormSerializationData newParentForm = new FormSerializationData(mapping.ToParentModuleName, mapping.ToParentFormName, 1);
						this.AddDestinationForm(newParentForm);
					}

					// add the new form
					FormSerializationData newDestinationForm = new FormSerializationData(moduleName, formName, formCopy, mapping.ToParentModuleName, mapping.ToParentFormName, 1, String.Empty, 0);
					// The child points at parent copy 1, the copy checked or created just above.
					this.AddDestinationForm(newDestinationForm);
				}
				else
				{
					// form isn't present and doesn't have a parent so it must be
					// a root form, we'll add it and be done with it
					this.AddDestinationForm(new FormSerializationData(moduleName, formName, formCopy));
				}
			}
		}

		/// <summary>
		/// Recursively adds missing ancestors to NewData, topmost first. It returns the new form
		/// without adding it, so the caller adds it after its parent.
		/// </summary>
		private FormSerializationData AddRequiredForms(FormSerializationData sourceFormData)
		{
			if (sourceFormData.HasParent)
			{
				// ok we're a child, so first ensure that the parent has been inserted
				FormSerializationData parentFormData = GetMatchingFormFromList(this.PriorData.FormInfo, sourceFormData.ParentFormModuleName, sourceFormData.ParentFormName, sourceFormData.ParentFormCopy);

				// The parent is found by module, form and copy, not by LoadId. A child whose
				// parent form is absent from the prior data stops the whole import.
				if (parentFormData == null)
				{
					// now we're in trouble, we have the owning parent entry but no associated form
					throw new CarryForwardException(Properties.Resources.ImportErrorUnableToFindParentForm, 
						sourceFormData.ParentFormModuleName, sourceFormData.ParentFormName, sourceFormData.ParentFormCopy);
				}

				// The recursive call adds grandparents first, so every form is added after its
				// ancestors.
				if (!IsDestinationFormPresent(parentFormData.ModuleName, parentFormData.FormName, parentFormData.FormCopy))
				{
					// parent form isn't present in dest, so add it
					this.AddDestinationForm(AddRequiredForms(parentFormData));
				}
				// we've got the parent, now create the new child form (which has the same
				// module, form, and form copy information as the incoming data
				return new FormSerializationData(sourceFormData.ModuleName, sourceFormData.FormName, sourceFormData.FormCopy,
					sourceFormData.ParentFormModuleName, sourceFormData.ParentFormName, sourceFormData.ParentFormCopy, 
					sourceFormData.ParentEntryName, sourceFormData.ParentEntryCopy);
			}
			else
			{
				// otherwise we've got a root form, we just duplicate the form
				// data from the source directly.  This isn't really needed but might as well 
				// be consistent.
				return new FormSerializationData(sourceFormData.ModuleName, sourceFormData.FormName, sourceFormData.FormCopy);
			}
		}

		/// <summary>
		/// Import the specified entry onto the form using the given mappings
		/// </summary>
		/// <param name="priorData">Entry in prior data used as a source for the import</param>
		/// <param name="mappings">Set of mappings to use for the import.</param>
		protected void ImportEntry(EntrySerializationData priorData, ICollection<Mapping> mappings)
		{
			// Use mappings to update prior form
			foreach(Mapping map in mappings)
			{
				// Each mapping is applied on its own, so one prior entry can yield several
				// destination entries.
				ProcessMapping(priorData, map);
			}
		}

		/// <summary>
		/// Add the given entry data to the new form
		/// </summary>
		/// <param name="newEntryData">Data to add</param>
		/// <param name="importSourceEntry">Source description of that data</param>
		/// <param name="mapping">Mapping used to generate that data</param>
		protected void AddEntry(EntrySerializationData importSourceEntry, EntrySerializationData newEntryData, Mapping mapping)
		{
			// Checked here because EnsureRequiredElementsArePresent reads the new entry's names
			// before anything is added.
			if (newEntryData == null)
				throw new ArgumentNullException("newEntryData");

			//At this point we need to ensure that the target form exists
			//If not, create it, plus create all the other containing forms/entries

			EnsureRequiredElementsArePresent(importSourceEntry, newEntryData, mapping);
			
			// add it
			this.NewData.Add(newEntryData);
		}

		/// <summary>
		/// Removes all specified elements which are in a particular module.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="items">A collection of items</param>
		/// <param name="moduleName">Name of the module all items are to be removed from</param>
		protected static void RemoveItemsInModule<T>(ICollection<T> items, string moduleName) where T : ElementSerializationData
		{
			// Matches are collected first because removing from items while enumerating it would
			// throw InvalidOperationException.
			List<T> removeList = new List<T>();
			foreach (T item in items)
			{
				// Case-sensitive ordinal match, so an item whose module differs only in case is
				// kept.
				if (String.CompareOrdinal(item.ModuleName, moduleName) == 0) removeList.Add(item);
			}
			foreach (T item in removeList)
			{
				items.Remove(item);
			}
		}

		/// <summary>
		/// Physically delete the specified module from the given serialization data structure
		/// </summary>
		/// <param name="serializationData"></param>
		/// <param name="moduleName"></param>
		/// <remarks>
		/// This function removes everything related to the given module id from the binder data structure. This includes 
		/// overrides, entries, forms, and the module itself.
		/// </remarks>
		protected static void RemoveModule(BinderSerializationData serializationData, string moduleName)
		{
			// Overrides, entries and forms are removed before the module name itself.
			RemoveItemsInModule<OverrideSerializationData>(serializationData.OverrideInfo, moduleName);
			RemoveItemsInModule<EntrySerializationData>(serializationData.EntryInfo, moduleName);
			RemoveItemsInModule<FormSerializationData>(serializationData.FormInfo, moduleName);

			serializationData.LoadableModules.Remove(moduleName);
		}

		/// <summary>
		/// Identify the mapping data for this step and resource key format to return it
		/// </summary>
		/// <param name="packageName">Package being carried forward</param>
		/// <param name="binderType">Type of carry forward data</param>
		/// <returns>A string identifying the resource.</returns>
		/// <remarks>The format of the key is "CarryForward.{0}.{1}.{2}.xml" where 0 is the binder type,
		/// 1 is the package name and 2 is the package's base module name.</remarks>
		protected virtual string GetMappingDataResourceKey(string packageName, CarryForwardBinderType binderType)
		{
			PackageStaticData psd = StaticDataManager.GetPackageStaticData(packageName);
			// The enum is formatted by name. For example, binder type Return, package "P" and base
			// module "B" give "CarryForward.Return.P.B.xml".
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.xml", "CarryForward", binderType, packageName, psd.BaseModuleName);
		}

		/// <summary>
		/// Load the Proforma mapping table to use for this update
		/// </summary>
		protected virtual MappingTable LoadMappingTable(BinderSerializationData priorData, CarryForwardBinderType binderType)
		{
			// A null stream yields an empty table, so Execute still runs but carries no entries.
			Stream mappingData = GetMappingTableData(priorData, binderType);
			if (mappingData == null)
				return new MappingTable();

			// The stream is disposed here once the table is read.
			using (mappingData)
			{
				return MappingTable.Load(mappingData);
			}
		}

		/// <summary>
		/// Get the mapping table data that is relevant to the prior data
		/// </summary>
		/// <param name="priorData">Prior Year Data</param>
		/// <param name="binderType">Type of carry forward data being updated</param>
		/// <returns>Stream of mapping data or null if not found</returns>
		protected virtual Stream GetMappingTableData(BinderSerializationData priorData, CarryForwardBinderType binderType)
		{
			// no modules, no mappings
			if (priorData.LoadableModules.Count == 0)
				return null;

			// Reached only when the prior data lists at least one loadable module.
			IRuntimeResources resources = ApplicationServices.Instance.RuntimeResources;

			string key = GetMappingDataResourceKey(priorData.PackageName, binderType);
			// A missing resource gives null rather than an exception, which becomes an empty
			// table.
			if (!resources.ResourceExists(key))
				return null;

			return resources.GetResourceData(key);
		}

		/// <summary>
		/// Import basic binder information from the prior data into the new one
		/// </summary>
		/// <param name="newData">Binder Data for the new return</param>
		/// <param name="priorData">Prior Year Return Data</param>
		protected virtual void ImportBinderData(BinderSerializationData newData, BinderSerializationData priorData)
		{
			// A new BinderId is issued on every run, so the converted binder never reuses the
			// prior one. The new data is also flagged for a form sort.
			newData.BinderId = Guid.NewGuid();
			newData.FormSortRequired = true;
			newData.LoadContext = priorData.LoadContext;
			newData.Type = priorData.Type;
			newData.PackageName = priorData.PackageName;

			// copy the loadable modules since it's really good info to know
			foreach (string module in priorData.LoadableModules)
				newData.LoadableModules.Add(module);
		}

		/// <summary>
		/// Processing that takes place before any import (prior to binder or form data) is prepared
		/// </summary>
		/// <param name="importData">Prior data for the import</param>
		protected virtual void PrepareImport(BinderSerializationData importData)
		{
			// nothing here by default
		}

        
		/// <summary>
		/// Process the specified mapping for the given prior year entry
		/// </summary>
		/// <param name="importSourceEntry">External Data on which this mapping is going to be applied</param>
		/// <param name="mapping">Description of the mapping to apply</param>
		protected virtual void ProcessMapping(EntrySerializationData importSourceEntry, Mapping mapping)
		{
			// Starts true, so mappings without custom processing are always imported.
			bool processEntry = true;
			if (mapping.RequiresCustomProcessing)
			{
				// The base CustomProcessEntry sets processEntry to false, so a custom mapping
				// imports nothing unless a subclass overrides it.
				CustomProcessEntry(importSourceEntry, mapping, out processEntry);
			}

			if (!processEntry) 
				return;
            
			// none required, just add it
			EntrySerializationData newEntryData = new EntrySerializationData(mapping.ToModuleName, mapping.ToFormName, importSourceEntry.FormCopy,
				mapping.ToEntryName, importSourceEntry.EntryCopy, importSourceEntry.Status,
				importSourceEntry.EntryType, importSourceEntry.EntryValue);

			// The new entry keeps the source form copy, entry copy, status, type and value. Only
			// the module, form and entry names come from the mapping.
			AddEntry(importSourceEntry, newEntryData, mapping);
		}

		/// <summary>
		/// Process the specified mapping for the given prior year entry using code. This is called if the
		/// RequiresCustomProcessing member is true
		/// </summary>
		/// <param name="importSourceEntry">External Data on which this mapping is going to be applied</param>
		/// <param name="mapping">Description of the mapping to apply</param>
		/// <param name="processEntry">Set to false by implementations if this entry should not be imported
		/// into the return</param>
		protected virtual void CustomProcessEntry(EntrySerializationData importSourceEntry, Mapping mapping, out bool processEntry)
		{
			// The out parameter must be assigned. False means the entry is skipped.
			processEntry = false;
			// nothing here by default
		}

		/// <summary>
		/// Post processing after an import has been completed
		/// </summary>
		/// <param name="newData">Binder Data for the new return</param>
		/// <param name="priorData">Prior Year Return Data</param>
		protected virtual void FinalizeImport(BinderSerializationData newData, BinderSerializationData priorData)
		{
			// by default, we remove every module except the package's base module
			string baseModuleName = StaticDataManager.GetPackageStaticData(newData.PackageName).BaseModuleName;
			// Collected first because RemoveModule changes LoadableModules, which is being
			// enumerated.
			List<string> removeList = new List<string>();
			foreach (string moduleName in newData.LoadableModules)
			{
				// Case-insensitive, so the base module is kept whatever its casing.
				if (String.Compare(moduleName, baseModuleName, StringComparison.OrdinalIgnoreCase) != 0)
				{
					removeList.Add(moduleName);
				}
			}
			foreach (string removeName in removeList)
			{
				RemoveModule(newData, removeName);
			}
		}
	}
}
