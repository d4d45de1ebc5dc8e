namespace Sollavo.Etl.LorviLin.Extension
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using System.Linq;
    using Core.Diagnostics;

    using Internal;
    using Internal.Configuration;

    /// <summary>
    /// Builds the MEF AggregateCatalog once, in the constructor. Later changes to the configuration
    /// are not picked up.
    /// </summary>
    public class LorviLinExtensionCatalog
    {
        private readonly ILog Log = LogFactory.GetCurrentClassLogger();
        
        private AggregateCatalog catalog;
        
        private List<Tuple<string, string>> extFileNameSearchPatterns = new List<Tuple<string, string>>();

        public LorviLinExtensionCatalog(EtlConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new LorviLinEtlException("config must not be empty!");
            }

            LoadExtensions(configuration);
        }
        public AggregateCatalog Catalog { get { return catalog; } }

        /// <summary>
        /// Load in the appropriate file search patterns for the assemblies and/or extensions that should be loaded into the MEF catalog
        /// </summary>
        private void LoadExtensions(EtlConfiguration configuration)
        {
            extFileNameSearchPatterns = new List<Tuple<string, string>>();

            Log.Debug("Populating Extension Catalog");

            //by default, we will only load our own assemblies in the current working directory
            extFileNameSearchPatterns.Add(Tuple.Create(".", "Sollavo.Etl.*.dll"));

            //otherwise, we can be instructed to look in these other assemblies or places higher up in the file heirarchy, based on its load method
            var searchRoot = configuration.ExtensionRepository != null ? configuration.ExtensionRepository.RootDirectory : null;

            // RootDirectory is used as given, and RootIsRelative is not consulted.
            // Directory.Exists resolves a relative path against the current working directory, and
            // a missing folder is skipped without notice.
            if (Directory.Exists(searchRoot))
            {
                extFileNameSearchPatterns.Add(Tuple.Create(searchRoot, "Sollavo.Etl.*.dll"));
            }


            if (configuration.Options != null && configuration.Options.Items.Any())
            {
                foreach (var option in configuration.Options.Items)
                {
                    // The name is matched case-insensitively, and each ExtSearchPattern option
                    // adds one more entry.
                    if (option.Name.EqualsIgnoreCase("ExtSearchPattern"))
                    {
                        Log.Debug("Option ExtSearchPattern found. Loading additional search patterns into catalog list");

                        var path = "."; // by default, we will search in the current working directory
                        var searchPattern = "";
                        // The value is "path|pattern" or just "pattern". For "plugins|*.Ext.dll",
                        // path is "plugins" and pattern is "*.Ext.dll". Text after a second '|' is
                        // dropped.
                        var configuredValues = option.GetValue<string>().Split('|');
                        if (configuredValues.Count() > 1)//if they configured the path as well, set it here
                        {
                            path = configuredValues[0];
                            searchPattern = configuredValues[1];
                        }
                        else //otherwise, just configure the search pattern we've been provided
                        {
                            searchPattern = configuredValues[0];
                        }

                        Log.Debug("Pattern:path={0} pattern={1} has been loaded into catalog list", path, searchPattern);
                        extFileNameSearchPatterns.Add(Tuple.Create(path, searchPattern));
                    }
                }
            }

            Log.Debug("Constructing DirectoryCatalogs");

            // ToList builds every DirectoryCatalog now, so scanning happens in the constructor.
            // Configured paths are not checked for existence, and DirectoryCatalog throws for a
            // missing folder. Relative paths here resolve against the application base directory.
            var directoryCatalogs = extFileNameSearchPatterns.Select(searchPattern => new DirectoryCatalog(searchPattern.Item1, searchPattern.Item2)).ToList();
            
            Log.Debug(string.Format("Created DirectoryCatalogs: {0}", directoryCatalogs.ToList()));
            catalog = new AggregateCatalog(directoryCatalogs);
        }
    }
}
