/*
 * Sends contacts to the iFirm contacts REST API on behalf of a COM caller. CreateiFirmHttp must
 * run first. It checks the keys, builds the host name and the derived secret, and then probes the
 * search endpoint to confirm that the settings work. Create then searches for the contact's SSN
 * and posts the contact as JSON only when no match is found. Each request carries an OAuth 1.0
 * PLAINTEXT Authorization header built from the consumer key, the secret and the API key split at
 * its 16th character.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;

namespace iFirmSupport
{
    [Guid("72CA6BFF-57FF-4E35-9658-1FD4C28FB6A3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    internal class iFirmHttp : IiFirmHttp
    {
        /// <summary>
        /// Reused by every request: ClientExists and Create each overwrite it with a new request
        /// before using it.
        /// </summary>
        private HttpWebRequest _request;
        private string _consumerKey;
        private string _consumerSecret;
        private string _apiKey;
        /// <summary>
        /// Set in CreateiFirmHttp, so GetTimestamp and GetAuthorization need that call to have run
        /// first.
        /// </summary>
        private Func<DateTimeOffset> _utcNowProvider;
        private Func<string> _nonceGenerator;
        private string _iFirmURL;
        private string _authKey;
        // Settings can point the requests at another host (e.g. a stand-in on this machine).
        private static readonly string Scheme = ConfigurationManager.AppSettings["iFirmScheme"] ?? "https://";
        /// <summary>
        /// Appended to the caller's iFirmUrl, so "firm" becomes "firm.cchifirm.us" when no setting
        /// is given.
        /// </summary>
        private static readonly string Domain = ConfigurationManager.AppSettings["iFirmDomain"] ?? ".cchifirm.us";

        /// <summary>
        /// <see cref="IiFirmHttp.CreateiFirmHttp(string, string, string)" />
        /// </summary>
        public bool CreateiFirmHttp(string iFirmUrl, string consumerKey, string apiKey)
        {
            if (iFirmUrl == null)
                throw new ArgumentNullException(nameof(iFirmUrl), "iFirmUrl is null.");

            if (string.IsNullOrEmpty(consumerKey))
                throw new ArgumentException("consumerKey is null or empty.", nameof(consumerKey));

            if (string.IsNullOrEmpty(apiKey))
                throw new ArgumentException("apiKey is null or empty.", nameof(apiKey));

            // The OR adds TLS 1.2 while keeping whatever protocols are already enabled; the
            // setting applies to the whole process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            _iFirmURL = iFirmUrl + Domain;
            _nonceGenerator = GetNonce;
            _utcNowProvider = GetNow;
            // The secret is hashed from the full host name and the API key as given, not from the
            // lowercased copy stored below.
            _consumerSecret = AuthorizationCreator.CreateSecret(_iFirmURL, apiKey);
            _consumerKey = consumerKey;
            _apiKey = apiKey.ToLowerInvariant();
            // Must come last because it reads _consumerKey and the nonce and clock providers. Each
            // request builds its own header, with a fresh timestamp and nonce.
            _authKey = GetAuthorization(_apiKey);

            // A TIN of nine zeros serves only as a probe. Both AlreadyExists and Successful mean
            // the search call worked, so only Error gives false.
            return ClientExists("000000000") != CreateStatus.Error;
        }

        /// <summary>
        /// <see cref="IiFirmHttp.Create(IContact)" />
        /// </summary>
        public CreateStatus Create(IContact contact)
        {
            // The SSN is searched whatever the entity type is. A match or a failed search returns
            // before anything is posted.
            switch (ClientExists(contact.Ssn))
            {
                case CreateStatus.AlreadyExists:
                    return CreateStatus.AlreadyExists;

                case CreateStatus.Error:
                    return CreateStatus.Error;

                default:
                    _request = (HttpWebRequest)WebRequest.Create(Scheme + _iFirmURL + "/crm/api/1.0/contacts/");
                    _request.Method = "POST";
                    _request.ContentType = "application/json";
                    _request.Headers["Authorization"] = GetAuthorization(_apiKey);

                    string json = JsonConvert.SerializeObject(contact);

                    byte[] data = Encoding.UTF8.GetBytes(json);
                    // The length counts UTF-8 bytes, not characters, so non-ASCII text in the JSON
                    // is still measured correctly.
                    _request.ContentLength = data.Length;

                    using (Stream stream = _request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                        stream.Close();
                    }

                    // Unlike ClientExists, this method catches no exceptions, so failures from the
                    // request or response reach the caller.
                    HttpWebResponse response = (HttpWebResponse)_request.GetResponse();
                    // Only 201 Created counts as success. For any other status, the body is read
                    // and discarded, and Error is returned.
                    if (response.StatusCode != HttpStatusCode.Created)
                    {
                        using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        {
                            reader.ReadToEnd();
                        }
                        return CreateStatus.Error;
                    }

                    response.Close();
                    return CreateStatus.Successful;
            }
        }

        /// <summary>
        /// Reuses CreateStatus as a three-way answer: AlreadyExists when the tin appears in the
        /// search result, Successful when it does not, and Error on a non-200 status or any
        /// exception.
        /// </summary>
        private CreateStatus ClientExists(string tin)
        {
            try
            {
                _request = (HttpWebRequest)WebRequest.Create(Scheme + _iFirmURL + "/crm/api/1.0/contacts/search?entityType=Individual&query=" + tin);
                _request.Method = "GET";
                _request.Headers["Authorization"] = GetAuthorization(_apiKey);
                HttpWebResponse response = (HttpWebResponse)_request.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    response.Close();
                    return CreateStatus.Error;
                }

                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string result = reader.ReadToEnd();
                    // The deserialized JSON is turned back into text and checked for the tin as a
                    // substring, so a match anywhere in the body counts. An empty tin always gives
                    // AlreadyExists; a null tin throws and becomes Error.
                    return JsonConvert.DeserializeObject(result).ToString().Contains(tin) ? CreateStatus.AlreadyExists : CreateStatus.Successful;
                }
            }
            catch
            {
                return CreateStatus.Error;
            }
        }

        private static string GetNonce()
        {
            // The "n" format gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("n");
        }

        private static DateTimeOffset GetNow()
        {
            return DateTimeOffset.UtcNow;
        }
        private string GetAuthorization(string apiKey)
        {
            var auth = new StringBuilder();
            // The token is the first 16 characters of the API key. The signature is the secret, an
            // encoded ampersand and the rest of the key. For a 20-character key, that rest is 4
            // characters. A key shorter than 16 characters makes Substring throw.
            auth.AppendFormat("Oauth oauth_consumer_key=\"{0}\", ", _consumerKey)
                .AppendFormat("oauth_token=\"{0}\", ", apiKey.Substring(0, 16))
                .Append("oauth_signature_method=\"PLAINTEXT\", ")
                .AppendFormat("oauth_timestamp=\"{0}\", ", GetTimestamp())
                .AppendFormat("oauth_nonce=\"{0}\", ", _nonceGenerator())
                .Append("oauth_version=\"1.0\", ")
                .AppendFormat("oauth_signature=\"{0}%26{1}\"", _consumerSecret, apiKey.Substring(16));

            return auth.ToString();
        }

        private string GetTimestamp()
        {
            // Counts whole seconds since the Unix epoch; the cast drops the fraction, so 90.7
            // seconds becomes "90".
            var duration = _utcNowProvider() - Epoch;
            var timestamp = (int)duration.TotalSeconds;
            return timestamp.ToString();
        }

        /// <summary>
        /// The default epoch.
        /// </summary>
        public static readonly DateTimeOffset Epoch = new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero);
    }
}
