// Stand-in for the OneId sign-in service of the research site (053's OneIdUrl setting): POST
// <prefix>token takes a password grant (grant_type, username, password form fields) and issues a
// new access token for a known user, or answers 400 with an OAuth error payload
// ({"error","error_description"}); GET <prefix>pubs?ids=1,2 with "Authorization: Bearer <token>"
// answers true when that token's user may read every publication named, false otherwise, and 401
// for a token it never issued.
// Run: mono OneIdService.exe <port> <user>:<password>:<pubId>,<pubId>... [more users]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Stubs;

namespace OneIdService
{
    public sealed class OneIdServer : ListenerServer
    {
        readonly Dictionary<string, KeyValuePair<string, HashSet<int>>> users = new Dictionary<string, KeyValuePair<string, HashSet<int>>>();
        readonly Dictionary<string, string> userByToken = new Dictionary<string, string>();

        /// <param name="users">user:password:pubId,pubId entries.</param>
        public OneIdServer(int port, params string[] users)
        {
            foreach (var user in users)
            {
                var parts = user.Split(new[] { ':' }, 3);
                var pubs = parts.Length > 2 ? parts[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse) : Enumerable.Empty<int>();
                this.users[parts[0]] = new KeyValuePair<string, HashSet<int>>(parts[1], new HashSet<int>(pubs));
            }
            Start(port, "/oneid/");
        }

        public static int Main(string[] args)
        {
            return Run(new OneIdServer(int.Parse(args[0]), args.Skip(1).ToArray()), "OneId stand-in on http://127.0.0.1:" + args[0] + "/oneid/");
        }

        protected override void Handle(HttpListenerContext context)
        {
            int status;
            string reply;
            lock (userByToken)
                status = Answer(context.Request, out reply);
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        int Answer(HttpListenerRequest request, out string reply)
        {
            var path = request.Url.AbsolutePath.Substring("/oneid/".Length);
            if (request.HttpMethod == "POST" && path == "token")
            {
                var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
                if (form["grant_type"] != "password")
                    return Error("unsupported_grant_type", "Only the password grant is offered.", out reply);
                if (form["username"] == null || !users.TryGetValue(form["username"], out var user) || user.Key != form["password"])
                    return Error("invalid_grant", "The user name or password is incorrect.", out reply);
                var token = Guid.NewGuid().ToString("N");
                userByToken[token] = form["username"];
                reply = "{\"access_token\":\"" + token + "\",\"token_type\":\"bearer\",\"expires_in\":3600}";
                return 200;
            }
            if (request.HttpMethod == "GET" && path == "pubs")
            {
                var header = request.Headers["Authorization"] ?? "";
                if (!header.StartsWith("Bearer ") || !userByToken.TryGetValue(header.Substring(7), out var name))
                {
                    Error("invalid_token", "The access token is unknown.", out reply);
                    return 401;
                }
                var ids = (request.QueryString["ids"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse);
                reply = ids.All(users[name].Value.Contains) ? "true" : "false";
                return 200;
            }
            reply = "";
            return 404;
        }

        static int Error(string error, string description, out string reply)
        {
            reply = "{\"error\":\"" + error + "\",\"error_description\":\"" + description + "\"}";
            return 400;
        }
    }
}
