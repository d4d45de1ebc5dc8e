using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Sollavo.Etl.LorviLin.Internal;
using Sollavo.Etl.LorviLin.Internal.Configuration;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin
{
    /// <summary>
    /// The class the desktop program creates: it hands out configurations and builds engine
    /// adaptors from them. An engine is built once per configuration file and kept until Clear.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class EtlEngineFactory : IEtlEngineFactory
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
        private readonly IDictionary<string, IEngineAdaptor> _engines = new Dictionary<string, IEngineAdaptor>();

        /// <summary>
        /// The base configuration file is read with the agency files of the extension folder merged
        /// in, and the options set on the configuration.
        /// </summary>
        public IEngineAdaptor CreateEngine(IConfiguration configuration)
        {
            IEngineAdaptor engine;
            if (_engines.TryGetValue(configuration.ConfigFile, out engine)) return engine;

            var cfg = EtlConfiguration.ReadFromFile(configuration.ConfigFile);
            foreach (var file in Directory.EnumerateFiles(cfg.ExtensionRepository.RootDirectory, EtlAgencyConfiguration.AgencyConfigFilenamePattern))
            {
                EtlAgencyConfiguration.AppendToEtlConfiguration(new FileInfo(file), ref cfg);
            }
            var options = configuration.Options as IOptionsAdaptorReader;
            cfg.Options = options != null ? options.Options : new Options();

            engine = new EngineAdaptor(cfg);
            _engines[configuration.ConfigFile] = engine;
            return engine;
        }

        public IConfiguration CreateConfiguration()
        {
            return new ConfigurationAdaptor();
        }

        public void LogInfo(string message)
        {
            Log.Info(message);
        }

        public void LogTrace(string message)
        {
            Log.Trace(message);
        }

        public string EngineVersion => EngineVersionInfo.Version;

        public void Clear()
        {
            _engines.Clear();
        }
    }

    /// <summary>
    /// The engine's version as major.minor.maintenance, from this assembly's version.
    /// </summary>
    public static class EngineVersionInfo
    {
        public static string Version => typeof(EngineVersionInfo).Assembly.GetName().Version.ToString(3);
    }
}
