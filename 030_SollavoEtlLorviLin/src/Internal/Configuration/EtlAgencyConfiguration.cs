/*
 * Merges one agency configuration file into an existing EtlConfiguration. A path or FileInfo is
 * opened and the stream goes to the XML agency reader, which updates the configuration passed by
 * ref.
 */
using System.IO;

namespace Sollavo.Etl.LorviLin.Internal.Configuration
{
    public static class EtlAgencyConfiguration
    {
        /// <summary>
        /// Matches names such as "Sollavo.Etl.X.Agency01.stmefcfg".
        /// </summary>
        public static string AgencyConfigFilenamePattern
        {
            get { return "Sollavo.Etl.*.Agency??.stmefcfg"; }
        }

        public static void AppendToEtlConfiguration(string fileName, ref EtlConfiguration etlConfig)
        {
            AppendToEtlConfiguration(new FileInfo(fileName), ref etlConfig);
        }

        public static void AppendToEtlConfiguration(FileInfo file, ref EtlConfiguration etlConfig)
        {
            // FileShare.Read lets other readers keep the file open, and the using block closes the
            // stream even if the reader throws.
            using (var stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlAgencyEtlConfigurationReader.AppendAgencyConfig(stream, ref etlConfig);
            }
        }
    }
}
