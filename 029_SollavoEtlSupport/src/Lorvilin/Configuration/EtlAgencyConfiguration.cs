/*
 * Merges agency configuration files into an EtlConfiguration that is already loaded. Each overload
 * opens the file read-only while letting other readers share it, then hands the stream to
 * XmlAgencyEtlConfigurationReader. The main configuration must therefore be read first, because it
 * supplies the module map and attachment maps being extended.
 */
using System.IO;

namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public static class EtlAgencyConfiguration
    {
        /// <summary>
        /// Matches names like Sollavo.Etl.X.Agency01.stmefcfg; each "?" stands for exactly one
        /// character.
        /// </summary>
        public static string AgencyConfigFilenamePattern => @"Sollavo.Etl.*.Agency??.stmefcfg";

        public static void AppendToEtlConfiguration(string fileName, ref EtlConfiguration etlConfig)
        {
            AppendToEtlConfiguration(new FileInfo(fileName), ref etlConfig);
        }

        public static void AppendToEtlConfiguration(FileInfo file, ref EtlConfiguration etlConfig)
        {
            using (var stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlAgencyEtlConfigurationReader.AppendAgencyConfig(stream, ref etlConfig);
            }
        }
    }
}
