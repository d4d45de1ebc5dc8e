// Stand-in for the iFirm site (crm/api/1.0/...) and its proxy (api/1.0/...) that
// Sollavo.iFirm.Client and 014's iFirmHttp call: it checks each request's OAuth 1.0 PLAINTEXT
// signature (consumer key, the secret the site derives from its host and the API key, the API key
// as token; or 014's token and token secret), keeps the firm's contacts (optionally loaded from a JSON array
// file), answers look-ups by TIN and searches by name or TIN from them, stores the contacts it is
// sent (POST creates and numbers them, PUT replaces the one with the same TIN), answers that the
// client portal is on, and keeps the documents uploaded to a contact's portal folder, and the
// invoices it is sent (it saves one that has charges, each of a positive amount, and refuses any
// other).
// Run: mono iFirmService.exe <port> <consumer key> <api key> [contacts.json]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Stubs;

namespace iFirmService
{
    public sealed class iFirmServer : ListenerServer
    {
        public sealed class Document
        {
            public int ContactId;
            public string FileName, MediaType, Query;
            public byte[] Content;
        }

        readonly string consumerKey, apiKey;
        readonly List<JObject> contacts = new List<JObject>();
        public readonly List<Document> Documents = new List<Document>();
        public readonly List<JObject> Invoices = new List<JObject>();

        public iFirmServer(int port, string consumerKey, string apiKey, IEnumerable<JObject> firmContacts = null)
        {
            this.consumerKey = consumerKey;
            this.apiKey = apiKey;
            if (firmContacts != null)
                contacts.AddRange(firmContacts);
            Start(port);
        }

        public IEnumerable<JObject> Contacts { get { lock (contacts) return contacts.ToList(); } }

        public static int Main(string[] args)
        {
            var seed = args.Length > 3 ? JArray.Parse(File.ReadAllText(args[3])).Cast<JObject>() : null;
            return Run(new iFirmServer(int.Parse(args[0]), args[1], args[2], seed), "iFirm stand-in on http://127.0.0.1:" + args[0] + "/");
        }

        protected override void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            byte[] body;
            using (var buffer = new MemoryStream()) { request.InputStream.CopyTo(buffer); body = buffer.ToArray(); }
            int status;
            JObject reply = null;
            try { status = IsSigned(request) ? Answer(request, body, out reply) : 401; }
            catch (Exception e) { status = 400; reply = new JObject { ["message"] = e.Message }; }
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status);
            context.Response.StatusCode = status;
            if (reply != null)
            {
                var bytes = Encoding.UTF8.GetBytes(reply.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close();
        }

        int Answer(HttpListenerRequest request, byte[] body, out JObject reply)
        {
            reply = null;
            var path = Regex.Replace(request.Url.AbsolutePath, "^/(crm/)?api/1.0/", string.Empty, RegexOptions.IgnoreCase);
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            var method = request.HttpMethod;
            if (segments.Length == 0)
                return 404;
            lock (contacts)
            {
                switch (segments[0].ToLowerInvariant())
                {
                    case "contacts":
                        if (segments.Length == 1 && (method == "POST" || method == "PUT"))
                        {
                            var contact = JObject.Parse(Encoding.UTF8.GetString(body));
                            var existing = contacts.FirstOrDefault(c => Tin(c) == Tin(contact));
                            if (method == "PUT" && existing == null)
                                return 404;
                            if (method == "POST" && existing != null)
                                return 409;
                            if (existing != null)
                            {
                                contact["Id"] = existing.GetValue("Id", StringComparison.OrdinalIgnoreCase);
                                contacts.Remove(existing);
                            }
                            else
                                contact["Id"] = contacts.Select(c => (int?)c.GetValue("Id", StringComparison.OrdinalIgnoreCase) ?? 0).DefaultIfEmpty().Max() + 1;
                            contacts.Add(contact);
                            return method == "POST" ? 201 : 200;
                        }
                        if (segments.Length == 2 && method == "GET" && segments[1] == "search")
                        {
                            var query = request.QueryString["query"] ?? string.Empty;
                            var entityType = request.QueryString["entityType"];
                            reply = new JObject { ["contacts"] = new JArray(contacts.Where(c =>
                                (Name(c).IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0 || Tin(c) == query.Replace("-", string.Empty))
                                && (string.IsNullOrEmpty(entityType) || Field(c, "EntityType") == entityType))) };
                            return 200;
                        }
                        if (segments.Length == 2 && method == "GET")
                        {
                            var found = contacts.FirstOrDefault(c => Tin(c) == segments[1].Replace("-", string.Empty));
                            if (found == null)
                                return 404;
                            reply = new JObject { ["contact"] = found };
                            return 200;
                        }
                        return 404;
                    case "portal":
                        reply = new JObject { ["enabled"] = true };
                        return 200;
                    case "portaldocument":
                        int contactId;
                        if (method != "POST" || segments.Length != 2 || !int.TryParse(segments[1], out contactId))
                            return 404;
                        if (!contacts.Any(c => (int?)c.GetValue("Id", StringComparison.OrdinalIgnoreCase) == contactId))
                            return 404;
                        var content = new ByteArrayContent(body);
                        content.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
                        var part = content.ReadAsMultipartAsync().Result.Contents.Single();
                        var document = new Document
                        {
                            ContactId = contactId,
                            FileName = part.Headers.ContentDisposition.FileName?.Trim('"'),
                            MediaType = part.Headers.ContentType?.MediaType,
                            Query = request.Url.Query,
                            Content = part.ReadAsByteArrayAsync().Result
                        };
                        lock (Documents) Documents.Add(document);
                        Console.WriteLine("document for contact " + contactId + ": " + document.FileName + " (" + document.MediaType + ", " + document.Content.Length + " bytes) " + document.Query);
                        return 201;
                    case "invoice":
                        if (method != "POST" || segments.Length != 1)
                            return 404;
                        var invoice = JObject.Parse(Encoding.UTF8.GetString(body));
                        var items = (invoice.GetValue("Items", StringComparison.OrdinalIgnoreCase) as JArray ?? new JArray()).Cast<JObject>().ToList();
                        var saved = items.Count > 0 && items.All(i => (decimal?)i.GetValue("Amount", StringComparison.OrdinalIgnoreCase) > 0);
                        if (saved)
                            lock (Invoices) Invoices.Add(invoice);
                        Console.WriteLine("invoice " + (saved ? "saved" : "refused") + ": " + string.Join("; ", items.Select(i => Field(i, "Description") + " " + Field(i, "Amount"))));
                        reply = new JObject { ["success"] = saved };
                        return 200;
                }
            }
            return 404;
        }

        static string Field(JObject contact, string name)
        {
            return (string)contact.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        static string Name(JObject contact)
        {
            return Field(contact, "Name") ?? (Field(contact, "FirstName") + " " + Field(contact, "LastName")).Trim();
        }

        /// <summary>Individuals are known by their SSN, every other entity by its EIN; dashes do not count.</summary>
        static string Tin(JObject contact)
        {
            var tin = Field(contact, Field(contact, "EntityType") == "Individual" ? "Ssn" : "Ein");
            return string.IsNullOrEmpty(tin) ? null : tin.Replace("-", string.Empty);
        }

        /// <summary>
        /// The site's secret for an API key is derived from the site host and the key; requests are
        /// signed in PLAINTEXT (RFC 5849): the escaped secrets joined by "&".
        /// </summary>
        bool IsSigned(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("OAuth ", StringComparison.OrdinalIgnoreCase))
                return false;
            var oauth = Regex.Matches(header.Substring(6), "([a-z_]+)=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => Uri.UnescapeDataString(m.Groups[2].Value));
            string signature;
            if (!oauth.TryGetValue("oauth_signature", out signature) || oauth.GetValueOrDefault("oauth_consumer_key") != consumerKey)
                return false;
            if (oauth.GetValueOrDefault("oauth_signature_method") != "PLAINTEXT")
                return false;
            // 031: the key is the token, with no token secret; the secret hashes the host and the
            // upper-cased key.
            if (oauth.GetValueOrDefault("oauth_token") == apiKey)
                return signature == Escape(Secret(Encoding.UTF8.GetBytes(request.Url.Host + apiKey.ToUpperInvariant()))) + "&";
            // 014: the secret hashes the host with its port and the key as given; the lowercased
            // key's first 16 characters are the token, the rest the token secret.
            var key = apiKey.ToLowerInvariant();
            return key.Length > 16 && oauth.GetValueOrDefault("oauth_token") == key.Substring(0, 16)
                && signature == Secret(Encoding.Default.GetBytes(request.Url.Authority + apiKey)) + "&" + key.Substring(16);
        }

        static string Secret(byte[] hostAndKey)
        {
            using (var sha256 = SHA256.Create())
                return Regex.Replace(Convert.ToBase64String(sha256.ComputeHash(hostAndKey)), "[^a-zA-Z0-9 -]", string.Empty);
        }

        static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty).Replace("!", "%21").Replace("*", "%2A").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29");
        }
    }

    static class DictionaryExtensions
    {
        public static string GetValueOrDefault(this Dictionary<string, string> dictionary, string key)
        {
            string value;
            return dictionary.TryGetValue(key, out value) ? value : null;
        }
    }
}
