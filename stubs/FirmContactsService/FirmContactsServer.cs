// Stand-in for the firm web site's contacts API (crm/api/1.0/contacts) that 014's iFirmHttp
// calls: it checks the OAuth 1.0 PLAINTEXT header against the consumer key and API key it was
// started with (the consumer secret is the site host and API key hashed as the site does), answers
// searches from the contacts created so far, and creates a contact from the JSON posted (201), or
// refuses one without EntityType or Address (400).
// Run: mono FirmContactsService.exe <port> <consumer key> <api key>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FirmContactsService
{
    public sealed class FirmContactsServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string consumerKey, apiKey;
        readonly List<JObject> contacts = new List<JObject>();

        public FirmContactsServer(int port, string consumerKey, string apiKey)
        {
            this.consumerKey = consumerKey;
            this.apiKey = apiKey;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static int Main(string[] args)
        {
            using (new FirmContactsServer(int.Parse(args[0]), args[1], args[2]))
            {
                Console.WriteLine("contacts stand-in on http://127.0.0.1:" + args[0] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        bool Authorized(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"] ?? string.Empty;
            string Field(string name) => Regex.Match(header, name + "=\"([^\"]*)\"").Groups[1].Value;
            var key = apiKey.ToLowerInvariant();
            var secret = Regex.Replace(Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.Default.GetBytes(request.Url.Authority + apiKey))), "[^a-zA-Z0-9 -]", string.Empty);
            return header.StartsWith("Oauth ") && Field("oauth_consumer_key") == consumerKey && key.Length > 16
                && Field("oauth_token") == key.Substring(0, 16) && Field("oauth_signature") == secret + "%26" + key.Substring(16);
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                var request = context.Request;
                int status;
                string reply = string.Empty;
                if (!Authorized(request))
                    status = 401;
                else if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/crm/api/1.0/contacts/search")
                {
                    var query = request.QueryString["query"] ?? string.Empty;
                    var entityType = request.QueryString["entityType"];
                    lock (contacts)
                        reply = new JArray(contacts.Where(c => (string)c["EntityType"] == entityType && ((string)c["Tin"] == query || (string)c["Ssn"] == query))).ToString();
                    status = 200;
                }
                else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/crm/api/1.0/contacts/")
                {
                    JObject contact;
                    try { contact = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd()); }
                    catch (JsonException) { contact = null; }
                    if (contact == null || string.IsNullOrEmpty((string)contact["EntityType"]) || contact["Address"] == null || contact["Address"].Type == JTokenType.Null)
                        status = 400;
                    else
                    {
                        lock (contacts)
                        {
                            contact["Id"] = contacts.Count + 1;
                            contacts.Add(contact);
                        }
                        reply = contact.ToString();
                        status = 201;
                    }
                }
                else
                    status = 404;
                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
