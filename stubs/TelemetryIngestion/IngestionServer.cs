// Stand-in for the telemetry ingestion service (the IngestionEndpoint of 025's
// ApplicationInsights.config): it takes the client's posts of telemetry items, one JSON object a
// line (gzip-compressed or not), keeps and prints each item, and answers the counts of items it
// received and accepted, as the service does.
// Run: mono TelemetryIngestion.exe <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using Stubs;

namespace TelemetryIngestion
{
    public sealed class IngestionServer : ListenerServer
    {
        readonly List<string> items = new List<string>();

        public IngestionServer(int port)
        {
            Start(port);
        }

        /// <summary>Every item received so far, as the JSON line it came in.</summary>
        public IList<string> Items { get { lock (items) return items.ToList(); } }

        public event Action<string> Received;

        public static int Main(string[] args)
        {
            var server = new IngestionServer(int.Parse(args[0]));
            server.Received += Console.WriteLine;
            return Run(server, "telemetry ingestion stand-in on http://127.0.0.1:" + args[0] + "/");
        }

        protected override void Handle(HttpListenerContext context)
        {
            Stream body = context.Request.InputStream;
            if (string.Equals(context.Request.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                body = new GZipStream(body, CompressionMode.Decompress);
            var lines = new StreamReader(body, Encoding.UTF8).ReadToEnd()
                .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToList();
            var accepted = lines.Where(l => l.StartsWith("{") && l.EndsWith("}")).ToList();
            lock (items) items.AddRange(accepted);
            foreach (var item in accepted)
                Received?.Invoke(item);
            var reply = Encoding.UTF8.GetBytes("{\"itemsReceived\":" + lines.Count + ",\"itemsAccepted\":" + accepted.Count + ",\"errors\":[]}");
            context.Response.StatusCode = accepted.Count == lines.Count ? 200 : 206;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
