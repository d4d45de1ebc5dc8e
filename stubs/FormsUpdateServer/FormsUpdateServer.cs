// Stand-in for the forms update server (the "http" entry of the server list that 012's
// AppManifestUpdater, FormsManifestUpdater and FormsUpdater download from): a GET of
// http://127.0.0.1:<port>/<path> answers the file <root>/<path>, 404 when there is none or the
// path leaves the root; other methods get 405.
// Run: mono FormsUpdateServer.exe <root folder> <port>
using System;
using System.IO;
using System.Net;
using Stubs;

namespace FormsUpdateServer
{
    public sealed class FormsUpdateServer : ListenerServer
    {
        readonly string root;

        public FormsUpdateServer(string root, int port)
        {
            this.root = Path.GetFullPath(root);
            Start(port);
        }

        public static int Main(string[] args)
        {
            return Run(new FormsUpdateServer(args[0], int.Parse(args[1])), "forms update stand-in on http://127.0.0.1:" + args[1] + "/ serving " + args[0]);
        }

        protected override void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            var file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            if (context.Request.HttpMethod != "GET")
                response.StatusCode = 405;
            else if (!file.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(file))
                response.StatusCode = 404;
            else
            {
                var bytes = File.ReadAllBytes(file);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            response.Close();
        }
    }
}
