/*
 * Declares three string metadata keys for server info records. Each key has a name constant under
 * the "ServerInfo." prefix and is marked to persist its value.
 */
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Updating.Server
{
    public sealed class ServerInfoMetadata
    {
        public const string YearName = "ServerInfo.Year";
        /// <summary>
        /// CsvServerInfoRepository reads these keys, and its CSV reader is given the same prefix.
        /// </summary>
        public readonly static MetadataKey Year = new MetadataKey
            {
                Name = YearName,
                IntrinsicType = typeof(string),
                PersistValue = true
            };
        public const string ServerName = "ServerInfo.Server";
        public readonly static MetadataKey Server = new MetadataKey()
            {
                Name = ServerName,
                IntrinsicType = typeof(string),
                PersistValue = true
            };
        public const string ServerTypeName = "ServerInfo.ServerType";
        public readonly static MetadataKey ServerType = new MetadataKey()
            {
                Name = ServerTypeName,
                IntrinsicType = typeof(string),
                PersistValue = true
            };
    }
}
