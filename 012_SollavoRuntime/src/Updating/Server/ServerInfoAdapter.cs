/*
 * Answers IServerInfo lookups from a repository of server descriptors and returns the server
 * address stored for a year and a type.
 */
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Download;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Updating.Server
{
    public class ServerInfoAdapter: IServerInfo
    {
        private IStoredItemRepository<BasicStoredItem> _serverInfoRepo;

        public ServerInfoAdapter(IStoredItemRepository<BasicStoredItem> serverInfoRepo)
        {
            _serverInfoRepo = serverInfoRepo;
        }

        #region IServerInfo Members

        public string Server(string year, string type)
        {
            // Returned unchanged when no descriptor matches.
            string server = "";
            // Takes the first descriptor whose server value starts with the type text and whose
            // year matches the given string exactly. Descriptors lacking either value are skipped.
            var d = _serverInfoRepo.Descriptors.FirstOrDefault(d1 => d1.Metadata.HasValue(ServerInfoMetadata.Server) && d1.Metadata[ServerInfoMetadata.Server].AsString.StartsWith(type) && d1.Metadata.HasValue(ServerInfoMetadata.Year) && d1.Metadata[ServerInfoMetadata.Year].AsString == year);
            if (d != null)
            {
                server = d.Metadata[ServerInfoMetadata.Server].AsString;
                // A trailing slash is added so a relative path appended to the result gets a
                // separator.
                if (!server.EndsWith("/"))
                    server += "/";
            }
            return server;
        }

        #endregion
    }
}
