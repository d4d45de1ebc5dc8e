using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.IO;
using Sollavo.Etl.IO.Xml;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Taxes.Efiling.MeF;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;
using Sollavo.Etl.LorviLin.Extension;
using Sollavo.Etl.LorviLin.Interop;
using Sollavo.Etl.LorviLin.Internal.Configuration;
using Sollavo.Etl.Xml.Schema;

namespace Sollavo.Etl.LorviLin.Internal
{

	/// <summary>This is an adaptor for the Etl.Processing.Engine object.  This wraps access to the object in an 
	/// adaptor pattern.  It also simplifes setup of the engine.  The setup of the engine is very specific to
	/// this software and as such it has been combined this one place.  It could be refactored into a logical separation
	/// between the concrete engine and this adaptation object.</summary>
	public sealed class EngineAdaptor : IEngineAdaptor
	{
		#region Construction

		/// <summary>Constructor for the engine adaptor class.</summary>
		/// <param name="configuration">Configuration for the LorviLin engine adaptor that includes directories
		/// and file name conventions for the various resources.</param>
		public EngineAdaptor(EtlConfiguration configuration)
		{
			// Save the incoming things
			this._config = configuration;

			// The engine is created first because the export provider, the services and the
			// targets below are all registered on it.
			this._engine = new EtlEngine();

			// Create MEF Container and prepopulate from below.
			var catalog = new LorviLinExtensionCatalog(configuration);
			// Adds the extension catalog built from the same configuration, before any service or
			// target is registered.
			this._engine.AddExportProvider(new CatalogExportProvider(catalog.Catalog));

			// Add Maps
			configuration.ModuleMap.Items.ForEach(
				m =>
					{
						// This must run before RegisterTargets, because each target copies its
						// module map entry's Options when it is registered. Only entries whose
						// target has attachment maps get the option.
						if (configuration.AttachmentMaps.HasMapsForTarget(m.TargetName))
						{
							m.Options.Add(Option.Create("AttachmentMaps", configuration.AttachmentMaps));
						}
					});

			// Must come before RegisterTargets, which reads the "Default" processor factory
			// service registered here.
			this.RegisterServices();

			// Setup the targets this adaptor engine supports.
			this.RegisterTargets();
		}

		#endregion Construction

		#region Attributes

		/// <summary>Since there is no generic way to resolve the data kind from the module -- Please make sure this is
		/// correct.  This tells the binding repository what to look for when resolving module requests and brings
		/// in the appropriate binding pool as needed.</summary>
		/// <returns>The resulting source connector adaptor specific to this instance.</returns>
		public ISourceConnectorAdaptor CreateSourceConnectorAdaptor(string moduleName, string efileKind)
		{
			try
			{
				using (Measure.TimeAndReport(Log, "CreateSourceConnectorAdaptor"))
				{

					// Retrieve the details from the module mappings                                                                                                      
					string key = ModuleMapEntry.ToKey(moduleName, efileKind);
					Log.Trace("Resolved Module:{0} and EfileKind:{1} to Key:{2}", moduleName, efileKind, key);
					// A null entry means no module map entry exists for this module and efile
					// kind. The throw below is logged by the catch and rethrown unchanged.
					var entry = this._config.ModuleMap.GetItem(key);

					if (entry == null)
					{
						throw new EtlException("Unable to convert the module {0} to the correct binding.".FormatWith(moduleName));
					}

					// The adaptor gets every binding name, but GetPoolData reads only the first.
					return new SourceConnectorAdaptor(this._engine, entry.BindingNames);
				}
			}
			catch (Exception ex)
			{
				Log.ErrorException("Exception in CreateSourceConnectorAdaptor", ex);
				throw;
			}
		}

		/// <summary>This method takes the data passed to it pases it through the ETL Engine and converts it into
		/// an e-File. This function encapsulates the entire conversion operation, including pool, schema, binder,
		/// profile and so forth.</summary>
		/// <param name="module">Pass the module designation for the module that is being e-Filed.  This is used to 
		/// determine both which target to use for the e-File and additionally which profile to use to select 
		/// circumstantial business rules to run.</param>
		/// <param name="efileKind">Kind of efile to create.</param>
		/// <param name="adaptor">The data source to use when creating the EFile.</param>
		/// <returns>The result of the operation.  Use this to gain access to the e-File for use and any operational errors 
		/// that occurred.</returns>
		public IEtlEfileResult CreateEfile(string module, string efileKind, ISourceConnectorAdaptor adaptor)
		{
			Log.Trace("CreateEfile({0}, {1}, adaptor)", module, efileKind);

			try
			{
				using (Measure.TimeAndReport(Log, "CreateEfile"))
				{
					// Verify we have values and that they are valid.
					var target = this.GetTarget(module, efileKind);
					if (target == null)
					{
						// Lookup and input failures come back as an error result rather than an
						// exception. Only unexpected exceptions reach the catch.
						return LogResultIfError(new EtlEfileResult(new[] { new EtlError("Unable to resolve the target to use when creating the e-File for module {0}".FormatWith(module), "Error") }));
					}

					Log.Trace("Resolving the source data provider.");
					// Only an adaptor that also implements ISourceDataProvider, such as the
					// SourceConnectorAdaptor from CreateSourceConnectorAdaptor, gets past this
					// check.
					var dataProvider = adaptor as ISourceDataProvider;
					if (dataProvider == null)
					{
						return LogResultIfError(new EtlEfileResult(new[] { new EtlError("Invalid parameter passed to CreateEfile. Programming error.", "Error") }));
					}

					// SetBinderData must have been called first, since Data stays null until then.
					if (!dataProvider.Data.HasData)
					{
						return LogResultIfError(new EtlEfileResult(new[] { new EtlError("Attempt to create an e-File but no data was passed to the engine for use when creating it.", "Error") }));
					}

					// Convert that data and result into an e-File
					Log.Trace("Serializing the data.");
					// "MEF" matches the format name each target is given in RegisterTargets.
					var results = target.SerializeData(this._engine.CreateSession(null), target.GetFormat("MEF"), dataProvider.Data, this._config.Options);

					// Construct the specialized version of the result.
					var schemaManifestEntry = this.GetSchemaManifestEntry(module, efileKind);
					var efileResults = LogResultIfError(new EtlResultAdaptor(results, schemaManifestEntry));

					Log.Debug("E-File Creation Complete.");

					// Hand you the e-File
					return efileResults;
				}
			}
			catch (Exception ex)
			{
				Log.ErrorException("Exception in CreateEfile: {0}".FormatWith(ex.Message), ex);
				// Every failure, including ones thrown inside the target, reaches the host as an
				// EtlException that carries the original message and inner exception.
				throw new EtlException("Exception in CreateEfile: {0}".FormatWith(ex.Message), ex);
			}
		}

		/// <summary>This is in the way of making something that is generic here and then combinding it into something
		/// that is specific to LorviLin. That is a hard gourd to swallow and requires a chunk of time to work
		/// through accomplish so for simplicity sake this method exists in this intermediate class.</summary>
		/// <returns>The resulting xpath element mapper.</returns>
		public IXPathElementMapper CreateXPathMapper()
		{
			return new XPathElementMapper();
		}

		/// <summary>This method takes the data passed to it pases it through the ETL Engine and converts it into
		/// an e-File. This function encapsulates the entire conversion operation, including pool, schema, binder,
		/// profile and so forth.</summary>
		/// <param name="module">Pass the module designation for the module that is being e-Filed.  This is used to
		/// determine both which target to use for the e-File and additionally which profile to use to select
		/// circumstantial business rules to run.</param>
		/// <param name="efileKind">The efile Kind.</param>
		/// <param name="sourceConnector">The data source that is to be used to retreive all the data from LorviLin.</param>
		/// <returns>The result of the operation.  Use this to gain access to the e-File for use and any operational errors
		/// that occurred.</returns>
		public IEtlEfileResult CreateEfile(string module, string efileKind, ISourceConnector sourceConnector)
		{
			Log.Trace("CreateEfile({0}, {1}, sourceConnector)", module, efileKind);

			try
			{
				using (Measure.TimeAndReport(Log, "CreateEfile"))
				{
					// Verify we have values and that they are valid.
					var target = this.GetTarget(module, efileKind);

					if (target == null)
					{
						var errorMessage = "Unable to resolve the target to use when creating the e-File for module {0}"
							.FormatWith(module);
						return LogResultIfError(
							new EtlEfileResult(new[] { new EtlError(errorMessage, "Error") }));
					}

					// Only the first binding name is used. With no names, First throws and the
					// catch wraps the error.
					var bindingName = target.BindingNames.First();
					Log.Debug("Getting BindingPool:{0}", bindingName);

					// This is the caching repository registered in RegisterServices, so a pool
					// file is loaded only on its first request.
					var bindingRepository = this._engine.GetService<IItemRepository<string, IBindingPool>>("Default");
					IBindingPool bindingPool;
					using (Measure.TimeAndReport(Log, "GetBindingPool"))
					{
						bindingPool = bindingRepository.GetItem(bindingName);
					}

					Log.Trace("GettingValues from the SourceConnector.");
					var inputDataElementSet = sourceConnector.GetValues(bindingPool);

					// Convert that data and result into an e-File
					Log.Trace("Serializing the data.");
					var results = target.SerializeData(this._engine.CreateSession(null), target.GetFormat("MEF"), inputDataElementSet, this._config.Options);

					// Construct the specialized version of the result.
					var schemaManifestEntry = this.GetSchemaManifestEntry(module, efileKind);
					var efileResults = LogResultIfError(new EtlResultAdaptor(results, schemaManifestEntry));

					Log.Debug("E-File Creation Complete.");

					// Hand you the e-File
					return efileResults;
				}
			}
			catch (Exception ex)
			{
				Log.ErrorException("Exception in CreateEfile: {0}".FormatWith(ex.Message), ex);
				throw new EtlException("Exception in CreateEfile: {0}".FormatWith(ex.Message), ex);
			}
		}

		/// <summary>Writes an informational message to the log.</summary>
		/// <param name="message">The message to log.</param>
		public void LogInfo(string message)
		{
			Log.Info(message);
		}

		/// <summary>Use this to get an object that you can then cast into an IEtlSession. Note that this
		/// object is in the session and thus will participate in things such as extensibility.</summary>
		public IEtlEngine Engine
		{
			get { return this._engine; }
		}
		#endregion Attributes

		#region System Functions

		/// <summary>Resolves the module map entry for a module and efile kind.</summary>
		/// <param name="moduleName">Name of the module that we're looking to get the details for.</param>
		/// <returns>The resulting module map entry or null if it is unable to be resolved.</returns>
		private ModuleMapEntry GetModuleMapEntry(string moduleName, string efileKind)
		{
			string key = ModuleMapEntry.ToKey(moduleName, efileKind);
			return this._config.ModuleMap.GetItem(key);
		}

		/// <summary>Takes the result created by the target and logs any errors.</summary>
		/// <param name="result">The result to log any errors on and return as a return value.</param>
		/// <returns>The result that was passed in.</returns>
		private static IEtlEfileResult LogResultIfError(IEtlEfileResult result)
		{
			// Errors are logged at trace level only. The same instance is returned so the call can
			// wrap a return expression.
			if (result.EntryErrors.Count > 0)
			{
				foreach (ILorviLinEtlError error in result.EntryErrors)
				{
					Log.Trace("Slot:{0} Message:{1}", error.EntryReference.ToString(), error.Message);

					foreach (ILorviLinErrorDetail detail in error.ErrorDetail)
					{
						Log.Trace("*** Detail - {0}:{1}", detail.Name, detail.Text);
					}
				}
			}

			return result;
		}

		/// <summary>This is used to manage the process of determining the processing target. It also includes any circumstantial
		/// processing targets that should be supported.</summary>
		/// <param name="moduleName">Module to get the corresponding processing target object.</param>
		/// <returns>The resulting etl target or null if not found.</returns>
		private IEtlTarget GetTarget(string moduleName, string efileKind)
		{
			Log.Trace("Resolving the target to use when creating the e-File for module {0}.", moduleName);
			var entry = this._config.ModuleMap.GetItem(ModuleMapEntry.ToKey(moduleName, efileKind));
			if (entry != null)
			{
				return this._engine.GetTarget(entry.TargetName);
			}
			return null;
		}

		// Retrieves and sets up targets
		private void RegisterTargets()
		{
			Log.Debug("Registering Targets");

			// Create all the generic functions for each target
			var dataElementProcessorFactory = this._engine.GetService<Func<IDataElementProcessorFactory>>("Default");
			
			foreach (var moduleMapEntry in this._config.ModuleMap.Items)
			{
				// One target is registered per module map entry. The writer uses only the first
				// schema name, and First throws here if an entry has none.
				var target = this._engine.RegisterTarget(new EtlTarget(moduleMapEntry.TargetName))
					.SetBindingNames(moduleMapEntry.BindingNames)
					.SetProcessorFactory(dataElementProcessorFactory.Invoke(), false)
					.AddOptions(moduleMapEntry.Options)
					.AddFormat(new SerializationFormat("MEF", new MefTargetContentWriter(moduleMapEntry.SchemaNames.First())));
			}
		}

		/// <summary>This method is used to set certain basic services that the various converters must have.
		/// It also registers certain key processors.  These are all ready for use.</summary>
		private void RegisterServices()
		{
			// Set up the services that are needed by the extensions.
			Log.Debug("Creating the Binding Repository");
			// Binding pools are read from files with the ".mefbnd" extension under the binding
			// root. The caching wrapper keeps each pool after its first load.
			var bindingPoolRepository = CachingItemRepository.Create<string, IBindingPool>(
				new FileSystemBindingPoolRepository(
					new DirectoryInfo(this._config.BindingRepository.RootDirectory),
					".mefbnd",
					new XmlBindingPoolReader(new LorviLinDataSlotParser(), new XPathDataSlotParser()),
					new XmlBindingPoolWriter()),
				false);
			this._engine.RegisterService(bindingPoolRepository, "Default");

			Log.Debug("Scanning Schema Manifests");
			var schemaManifest = new DirectoryScanningSchemaManifest(
				new DirectoryInfo(this._config.SchemaRepository.RootDirectory),
				".mefsm",
				false,
				new XmlSchemaManifestReader());
			// Turns each container path into a full path under the schema root before the zip
			// repository below reads it. For example, root C:\Schemas and "set.zip" become
			// C:\Schemas\set.zip. A path that is already rooted is left as it is.
			schemaManifest.Items.ForEach(me => me.ContainerUri = Path.Combine(this._config.SchemaRepository.RootDirectory, me.ContainerUri));

			var schemaManifestRepo = CachingItemRepository.Create<string, SchemaManifestEntry>(schemaManifest, false);
			this._engine.RegisterService(schemaManifestRepo, "Default");

			Log.Debug("Creating the XmlSchemaSet provider");
			// Schema sets are loaded from the zip containers named in the manifest, so they depend
			// on the paths fixed up above.
			var schemaSetRepository = CachingItemRepository.Create<string, System.Xml.Schema.XmlSchemaSet>(new XmlSchemaSetFromZipFileRepository(schemaManifest), false);
			this._engine.RegisterService(schemaSetRepository, "Default");

			Log.Debug("Creating the SchemaInfo provider");
			// Built on the cached schema set repository, so each schema set is read from its zip
			// at most once.
			var schemaInfoSetRepository = CachingItemRepository.Create<string, Sollavo.Etl.Taxes.Efiling.MeF.Schema.SchemaInfo>(new XmlSchemaSetSchemaSetInfoRepository(schemaSetRepository), false);
            
            this._engine.RegisterService(schemaInfoSetRepository, "Default");

			// A delegate is registered rather than a single factory, so every call builds a new
			// composite with new delegate factories.
			Func<IDataElementProcessorFactory> dataElementProcessorFactory = () => 
				CompositeDataElementProcessorFactory.Compose(
					new DelegateDataElementProcessorFactory((session, target) => new MissingCopyInsertionProcessor()),
					new DefaultDataElementProcessorFactory(),
					new DelegateDataElementProcessorFactory((session, target) => new VariousDateProcessor(target)),
					new DelegateDataElementProcessorFactory((session, target) => new AttachmentMappingProcessor(session, target)));

			this._engine.RegisterService(dataElementProcessorFactory, "Default");
		}
		/// <summary>Gets the schema manifest entry.</summary>
		/// <param name="module">The module.</param>
		/// <param name="efileKind">The efile kind.</param>
		/// <returns>SchemaManifestEntry.</returns>
		private SchemaManifestEntry GetSchemaManifestEntry(string module, string efileKind)
		{
			// Set up the schema manifest option
			SchemaManifestEntry schemaManifestEntry = null;
			var schemaManifestRepo = this._engine.GetService<IItemRepository<string, SchemaManifestEntry>>("Default");
			// Callers reach this only after GetTarget has found an entry for the same key, so the
			// entry is not null here.
			var names = this.GetModuleMapEntry(module, efileKind).SchemaNames;
			// The key check keeps GetItem from being called for a schema name the manifest lacks.
			// In that case the result is null.
			if (names != null && names.Any() && schemaManifestRepo.Keys.Contains(names.First()))
			{
				schemaManifestEntry = schemaManifestRepo.GetItem(names.First());
			}

			return schemaManifestEntry;
		}

		#endregion System Functions

		#region Private Members

		/// <summary>Static reference to the logging utility.</summary>
		private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

		/// <summary>The encapsulated configuration for the etl engine.</summary>
		private readonly EtlConfiguration _config;

		/// <summary>The encapuslated ETL Engine itself.</summary>
		private readonly IEtlEngine _engine;

		#endregion Private Members
	}
}
