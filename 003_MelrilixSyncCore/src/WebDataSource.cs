namespace Melrilix.SyncCore
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;

    using DotNetOpenAuth.OAuth2;

    /// <summary>
    /// Datasource for accessing Webservices / Sites.  Handles connection, including OAuth validation.
    /// </summary>
    public class WebDataSource : IRemoteDatasource
    {
        /// <summary>
        /// Sync Settings for accessing the web site
        /// </summary>
        private ISettings settings;

        /// <summary>
        /// Information about the client in use
        /// </summary>
        private IClientOAuthInfo clientInfo;

        /// <summary>
        /// Authorization state used by the last OAuth2 HTTP Client
        /// </summary>
        private IAuthorizationState httpClientState;

        /// <summary>
        /// Instantiates a new instance of the <see cref="WebDataSource"/> class
        /// </summary>
        /// <param name="settings">Object containing Settings for connecting to the Site</param>
        /// <param name="clientInfo">Information about the Client in use</param>
        public WebDataSource(ISettings settings, IClientOAuthInfo clientInfo)
        {
            this.settings = settings;
            this.clientInfo = clientInfo;
        }

        /// <summary>
        /// Gets the Response (Readable Stream) of the website for the URI given
        /// </summary>
        /// <param name="address">Website URI to Response</param>
        /// <param name="responseBody">Mechanism for Writing the URI Response to</param>
        /// <returns>The HTTP Status Code of the URI Response</returns>
        public int ReadStream(Uri address, Stream responseBody)
        {
            HttpWebRequest request = this.GetWebRequest(address);
            // Redirects are returned as their status code instead of being followed, so a redirect
            // to a login page is not read as data.
            request.AllowAutoRedirect = false;
            try
            {
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    response.GetResponseStream().CopyTo(responseBody);
                    // Aborting after the copy closes the connection, in line with KeepAlive being
                    // off.
                    request.Abort();
                    return (int)response.StatusCode;
                }
            }
            catch (WebException webex)
            {
                if (webex.Response != null)
                {
                    // HTTP error replies come back as their status code instead of an exception;
                    // the body is not written to responseBody.
                    return (int)((HttpWebResponse)webex.Response).StatusCode;
                }

                // Failures with no response, such as DNS or connection errors, are reported as
                // 503.
                return (int)HttpStatusCode.ServiceUnavailable;
            }
            catch (Exception)
            {
                return (int)HttpStatusCode.ServiceUnavailable;
            }
        }

        /// <summary>
        /// Posts the (Readable) Data Stream to a remote webservice.
        /// </summary>
        /// <param name="address">URI to Post to</param>
        /// <param name="body">Data Stream for the Post</param>
        /// <param name="extraData">Additional Named Values to accompany the Body</param>
        public void WriteStream(Uri address, Stream body, NameValueCollection extraData = null)
        {
            this.httpClientState = null;
            HttpClient client = this.GetHttpClient(address);
            HttpResponseMessage response = null;

            if (extraData == null || extraData.Count == 0)
            {
                // Without extra fields the stream is posted as the raw body; with them it becomes
                // a multipart form with "File" and "Data" parts.
                response = client.PostAsync(address, new StreamContent(body)).Result;
            }
            else
            {
                MultipartFormDataContent content = new MultipartFormDataContent();
                content.Add(new StreamContent(body), "File", "File");
                content.Add(new FormUrlEncodedContent(this.MakeDictionary(extraData)), "Data");
                response = client.PostAsync(address, content).Result;
            }

            // A changed token means the handler refreshed it while sending; it is saved at once so
            // a later run does not reuse a stale or single-use refresh token.
            if (this.httpClientState != null && this.httpClientState.AccessToken != this.settings.OAuth.AccessToken)
            {
                this.settings.OAuth.AccessToken = this.httpClientState.AccessToken;
                this.settings.OAuth.AccessTokenExpirationUtc = this.httpClientState.AccessTokenExpirationUtc;
                this.settings.OAuth.AccessTokenIssueDateUtc = this.httpClientState.AccessTokenIssueDateUtc;
                this.settings.OAuth.RefreshToken = this.httpClientState.RefreshToken;
                this.settings.Save();
            }

            if (!response.IsSuccessStatusCode)
            {
                string respBody = response.Content.ReadAsStringAsync().Result;
                // The server's reply text becomes the exception message.
                throw new HttpRequestException(respBody);
            }
        }

        /// <summary>
        /// Allows for Posting a message to a Web URI, returning the string response.
        /// </summary>
        /// <param name="address">URI to send the message</param>
        /// <param name="requestBody">Data Stream acting as the Body of the Request</param>
        /// <returns>The String response from the Site.</returns>
        public string ReadString(Uri address, Stream requestBody)
        {
            string ret;
            WebRequest request = this.GetWebRequest(address);
            request.Method = "POST";
            // POST bodies are copied from the stream's current position, so callers must rewind it
            // first.
            requestBody.CopyTo(request.GetRequestStream());

            using (WebResponse response = request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    ret = sr.ReadToEnd();
                };

                request.Abort();
            }

            return ret;
        }

        /// <summary>
        /// Gets the String Response from a Website and returns the Data
        /// </summary>
        /// <param name="address">URI of the Resource</param>
        /// <returns>The String response from the Site</returns>
        public string ReadString(Uri address)
        {
            string ret;
            var request = this.GetWebRequest(address);

            using (WebResponse response = request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    ret = sr.ReadToEnd();
                };

                request.Abort();
            }

            return ret;
        }

        /// <summary>
        /// Gets an OAuth-enabled HTTP Client for interacting with a remote Service.
        /// </summary>
        /// <param name="address">URI of the service to connect to</param>
        /// <returns>HTTP Client with Auth Headers</returns>
        private HttpClient GetHttpClient(Uri address)
        {
            // At least one of the OAuth2 access token or the OAuth1 consumer key must be set;
            // OAuth2 wins when both are.
            if (string.IsNullOrWhiteSpace(this.settings.OAuth.AccessToken) && string.IsNullOrWhiteSpace(this.settings.OAuth1ConsumerKey))
            {
                throw new ApplicationException("Missing OAuth1/OAuth2 information from Settings.xml.  Have you completed setting up?");
            }

            if (!string.IsNullOrWhiteSpace(this.settings.OAuth.AccessToken))
            {
                HttpClientHandler handler = new HttpClientHandler();
                handler.AllowAutoRedirect = false;
                var client = this.GetOAuthClient(this.settings.SiteUrl);

                IAuthorizationState state = this.GetState(this.settings.OAuth);
                var httpHandler = client.CreateAuthorizingHandler(state, handler);

                // The state is checked for a refreshed token after the request is sent.
                this.httpClientState = state;

                return new HttpClient(httpHandler);
            }
            else if (!string.IsNullOrWhiteSpace(this.settings.OAuth1ConsumerKey))
            {
                var httpClient = new HttpClient();
                // The consumer secret is derived from the request host, so each host gets its own
                // signature.
                var authheader = this.ApplyOAuthHeader(this.settings.OAuth1ConsumerKey, this.GetConsumerSecret(this.settings.OAuth1ConsumerKey, address), this.clientInfo.ClientSecret, address.ToString());
                httpClient.DefaultRequestHeaders.Add("Authorization", authheader);

                return httpClient;
            }

            return null;
        }

        /// <summary>
        /// Performs setup for a Web Request ahead of a Connect
        /// </summary>
        /// <param name="address">URI of the resource to retrieve</param>
        /// <returns>Prepped Web Request</returns>
        private HttpWebRequest GetWebRequest(Uri address)
        {
            if (string.IsNullOrWhiteSpace(this.settings.OAuth.AccessToken) && string.IsNullOrWhiteSpace(this.settings.OAuth1ConsumerKey))
            {
                throw new ApplicationException("Missing OAuth1/OAuth2 information from Settings.xml.  Have you completed setting up?");
            }

            HttpWebRequest request = WebRequest.Create(address) as HttpWebRequest;
            // KeepAlive is off so each request opens a fresh connection.
            request.KeepAlive = false;
            request.AutomaticDecompression = DecompressionMethods.GZip;

            if (!string.IsNullOrWhiteSpace(this.settings.OAuth.AccessToken))
            {
                // Failures while authorising with OAuth2 are ignored; the request goes out without
                // that header and the server's status reports the problem.
                try
                {
                    var client = this.GetOAuthClient(this.settings.SiteUrl);

                    IAuthorizationState state = this.GetState(this.settings.OAuth);

                    client.AuthorizeRequest(request, state);

                    if (state.AccessToken != this.settings.OAuth.AccessToken)
                    {
                        this.settings.OAuth.AccessToken = state.AccessToken;
                        this.settings.OAuth.AccessTokenExpirationUtc = state.AccessTokenExpirationUtc;
                        this.settings.OAuth.AccessTokenIssueDateUtc = state.AccessTokenIssueDateUtc;
                        this.settings.OAuth.RefreshToken = state.RefreshToken;
                        this.settings.Save();
                    }
                }
                catch (Exception)
                {
                }
            }
            // As in GetHttpClient, the OAuth1 header is added only when no OAuth2 token is present.
            else if (!string.IsNullOrWhiteSpace(this.settings.OAuth1ConsumerKey))
            {
                var authheader = this.ApplyOAuthHeader(this.settings.OAuth1ConsumerKey, this.GetConsumerSecret(this.settings.OAuth1ConsumerKey, request.RequestUri), this.clientInfo.ClientSecret, request.RequestUri.OriginalString);
                request.Headers.Add("Authorization", authheader);
            }

            return request;
        }

        /// <summary>
        /// Gets the Authorization State from the OAuth Object
        /// </summary>
        /// <param name="data">Data Encapsulation of an oauth response</param>
        /// <returns><see cref="IAuthorizationState"/> object</returns>
        private IAuthorizationState GetState(OAuthData data)
        {
            IAuthorizationState state = new AuthorizationState();
            state.AccessToken = data.AccessToken;
            state.AccessTokenExpirationUtc = data.AccessTokenExpirationUtc;
            state.AccessTokenIssueDateUtc = data.AccessTokenIssueDateUtc;
            state.RefreshToken = data.RefreshToken;

            return state;
        }

        /// <summary>
        /// Gets an OAuth-enabled HTTP Client for interacting with a web service
        /// </summary>
        /// <param name="siteUrl">URI to the site</param>
        /// <returns>OAuth enabled HTTP Client</returns>
        private UserAgentClient GetOAuthClient(string siteUrl)
        {
            UriBuilder builder = new UriBuilder(siteUrl);
            builder.Query = string.Empty;

            // Token and authorise endpoints are fixed paths on the site root; the query is cleared
            // so it does not leak into them.
            builder.Path = "oauth2/api/Token/";
            var tokenEndpoint = builder.Uri;

            builder.Path = "oauth2/api/Authorise/";
            var authEndpoint = builder.Uri;

            var serverdesc = new AuthorizationServerDescription() { TokenEndpoint = tokenEndpoint, AuthorizationEndpoint = authEndpoint };
            return new UserAgentClient(serverdesc, this.clientInfo.ClientIdentifier, this.clientInfo.ClientSecret);
        }

        /// <summary>
        /// Retrieves the Epoch date representing a Date Time
        /// </summary>
        /// <param name="d">Date to convert to an Epoch</param>
        /// <returns>Epoch Representation</returns>
        private long Epoch(DateTime d)
        {
            // Seconds since 1970-01-01 UTC, e.g. 1970-01-02T00:00:00Z gives 86400; fractions are
            // truncated.
            return (long)(d.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Applies the OAuth Header for a grant
        /// </summary>
        /// <param name="apiKey">System Provided API Key for OAuth Validation</param>
        /// <param name="consumerSecret">System Provided Consumer Secret.</param>
        /// <param name="consumerKey">Consumer Provided OAuth Key for OAuth Validation</param>
        /// <param name="url">Current URI that the readstream is connecting to.</param>
        /// <returns>String representing the OAuth Header</returns>
        private string ApplyOAuthHeader(string apiKey, string consumerSecret, string consumerKey, string url)
        {
            string oauthToken = string.Empty;
            string secretToken = string.Empty;
            // A 32-character key is split in two after lower-casing: the first 16 characters
            // become oauth_token and the last 16 the token secret. Any other length leaves both
            // empty.
            if (!string.IsNullOrEmpty(apiKey) && apiKey.Length == 32)
            {
                apiKey = apiKey.ToLower();
                oauthToken = apiKey.Substring(0, 16);
                secretToken = apiKey.Substring(16, 16);
            }

            StringBuilder sb = new StringBuilder();

            sb.Append("OAuth ");

            sb.AppendFormat("realm=\"{0}\", ", url);
            sb.AppendFormat("oauth_consumer_key=\"{0}\", ", consumerKey);
            sb.AppendFormat("oauth_token=\"{0}\", ", oauthToken);
            sb.AppendFormat("oauth_nonce=\"{0}\", ", Guid.NewGuid().ToString());
            sb.AppendFormat("oauth_timestamp=\"{0}\", ", this.Epoch(DateTime.Now));
            sb.AppendFormat("oauth_signature_method=\"{0}\", ", "PLAINTEXT");
            sb.AppendFormat("oauth_version=\"{0}\", ", "1.0");
            // PLAINTEXT signatures are the consumer secret and token secret joined by an encoded
            // '&' (%26).
            sb.AppendFormat("oauth_signature=\"{0}\"", string.Format("{0}%26{1}", consumerSecret, secretToken));

            return sb.ToString();
        }

        /// <summary>
        /// Gets the Consumer Secret for Oauth Validation using the API key and the Site Url
        /// </summary>
        /// <param name="apiKey">API Key for OAuth Validation provided by the System</param>
        /// <param name="siteUrl">Site URL of the service being accessed</param>
        /// <returns>Secret Key for subsequent OAuth Validation calls</returns>
        private string GetConsumerSecret(string apiKey, Uri siteUrl)
        {
            Regex regex = new Regex("[^a-zA-Z0-9 -]");
            SHA256 mySha256 = SHA256.Create();
            // Only the host name feeds the hash for absolute URIs, so the secret stays the same
            // across paths on one site.
            string host = siteUrl.IsAbsoluteUri ? siteUrl.Host : siteUrl.ToString();
            string holder = host + apiKey;
            string consumerSecret = Convert.ToBase64String(mySha256.ComputeHash(Encoding.Default.GetBytes(holder)));
            // Characters other than letters, digits, spaces and hyphens are removed, so '+', '/'
            // and '=' from Base64 never reach the header.
            consumerSecret = regex.Replace(consumerSecret, string.Empty);
            return consumerSecret;
        }

        /// <summary>
        /// Converts a <see cref="NameValueCollection"/> to a <see cref="Dictionary{T, T}"/>
        /// </summary>
        /// <param name="extraData">NameValueCollection to Convert</param>
        /// <returns>Enumerable Dictionary of Strings/String (The name/value pairs)</returns>
        private IEnumerable<KeyValuePair<string, string>> MakeDictionary(NameValueCollection extraData)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            foreach (string key in extraData)
            {
                // For a repeated key the NameValueCollection indexer gives the values joined by
                // commas, so each name is sent once.
                ret[key] = extraData[key];
            }

            return ret;
        }
    }
}
