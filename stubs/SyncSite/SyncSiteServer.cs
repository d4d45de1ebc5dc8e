// Stand-in for the firm web site that 003's sync talks to (the SiteUrl of its settings): the
// OAuth 2.0 token endpoint (oauth2/api/Token/) renews the access and refresh tokens for the client
// it was started with; with the current access token as Bearer, crm/api/Utils/CheckConnection/
// answers {"status":"ok"}, a POST to any other path keeps its body with the time it came, and a
// GET of that path answers the bodies kept there after its lastSyncUtc query value, one after the
// other (so protobuf lists posted one by one come back as one list).
// Run: mono SyncSite.exe <port> <client id> <client secret> <access token> <refresh token>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Stubs;

namespace SyncSite
{
    public sealed class SyncSiteServer : ListenerServer
    {
        readonly string clientId, clientSecret;
        readonly List<Tuple<string, DateTime, byte[]>> posted = new List<Tuple<string, DateTime, byte[]>>();
        string accessToken, refreshToken;

        public SyncSiteServer(int port, string clientId, string clientSecret, string accessToken, string refreshToken)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.accessToken = accessToken;
            this.refreshToken = refreshToken;
            Start(port);
        }

        public static int Main(string[] args)
        {
            return Run(new SyncSiteServer(int.Parse(args[0]), args[1], args[2], args[3], args[4]), "sync site stand-in on http://127.0.0.1:" + args[0] + "/");
        }

        protected override void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            var path = request.Url.AbsolutePath;
            int status = 200;
            byte[] reply = new byte[0];
            if (path == "/oauth2/api/Token/" && request.HttpMethod == "POST")
            {
                var form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body.ToArray()));
                lock (posted)
                {
                    if (form["grant_type"] == "refresh_token" && form["refresh_token"] == refreshToken && form["client_id"] == clientId && form["client_secret"] == clientSecret)
                    {
                        accessToken = Guid.NewGuid().ToString("N");
                        refreshToken = Guid.NewGuid().ToString("N");
                        reply = Encoding.UTF8.GetBytes("{\"access_token\":\"" + accessToken + "\",\"refresh_token\":\"" + refreshToken + "\",\"token_type\":\"bearer\",\"expires_in\":3600}");
                    }
                    else
                    {
                        status = 400;
                        reply = Encoding.UTF8.GetBytes("{\"error\":\"invalid_grant\"}");
                    }
                }
            }
            else if (request.Headers["Authorization"] != "Bearer " + accessToken)
                status = 401;
            else if (path == "/crm/api/Utils/CheckConnection/")
                reply = Encoding.UTF8.GetBytes("{\"status\":\"ok\"}");
            else if (request.HttpMethod == "POST")
                lock (posted) posted.Add(Tuple.Create(path, DateTime.UtcNow, body.ToArray()));
            else
            {
                var since = DateTime.Parse(request.QueryString["lastSyncUtc"] ?? "0001-01-01", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                lock (posted)
                    reply = posted.Where(p => p.Item1 == path && p.Item2 > since).SelectMany(p => p.Item3).ToArray();
            }
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
