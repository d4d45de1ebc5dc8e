/*
 * Both public methods start by calling GetAccessTokenAsync, which reads the stored token and posts
 * to the OneId token endpoint only when none is stored. DecorateUrlAsync appends the token to the
 * link's query. PreAuthorizeAccessToPubIdAsync instead sends it as a Bearer header along with the
 * publication ids. A reply with a failure status becomes an UnauthorizedAccessException, which
 * Refusal builds from the reply body.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ELDETEC.Integrations.ResearchAndLearning.OneId
{
	/// <summary>
	/// Signs the research user in at the OneId service (password grant) and adds the access token
	/// it issues to each link as its authorization code. The token is kept in the settings
	/// provider's extra data, so one sign-in serves every link of that provider.
	/// </summary>
	public class OneIdResearchLinkAuthorizer : IResearchLinkAuthorizer
	{
		private const string AccessTokenKey = "OneIdAccessToken";
		/// <summary>
		/// Static, so every authorizer shares one client and its connections.
		/// </summary>
		private static readonly HttpClient Http = new HttpClient();

		/// <summary>
		/// The token and pubs paths resolve against this base, and they replace its last segment
		/// unless it ends in a slash.
		/// </summary>
		private readonly Uri _oneIdUrl;
		private readonly IResearchLinkSettingsProvider _settingsProvider;

		public OneIdResearchLinkAuthorizer(Uri oneIdUrl, IResearchLinkSettingsProvider settingsProvider)
		{
			_oneIdUrl = oneIdUrl;
			_settingsProvider = settingsProvider;
		}

		public static OneIdResearchLinkAuthorizer FromSettings(IResearchLinkSettingsProvider settingsProvider)
		{
			return new OneIdResearchLinkAuthorizer(Properties.Settings.Default.OneIdUrl, settingsProvider);
		}

		public async Task<Uri> DecorateUrlAsync(Uri url)
		{
			var token = await GetAccessTokenAsync();
			var builder = new UriBuilder(url);
			// UriBuilder.Query returns a leading '?', so it is trimmed to avoid a doubled one:
			// "?a=1" becomes "a=1&authcode=…", and an empty query becomes "authcode=…".
			var query = builder.Query.TrimStart('?');
			builder.Query = (query.Length > 0 ? query + "&" : "") + "authcode=" + Uri.EscapeDataString(token);
			return builder.Uri;
		}

		public async Task<bool> PreAuthorizeAccessToPubIdAsync(params int[] pubIds)
		{
			var token = await GetAccessTokenAsync();
			// Ids 12 and 40 give "pubs?ids=12,40".
			var request = new HttpRequestMessage(HttpMethod.Get, new Uri(_oneIdUrl, "pubs?ids=" + string.Join(",", pubIds)));
			request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
			var response = await Http.SendAsync(request);
			var body = await response.Content.ReadAsStringAsync();
			if (!response.IsSuccessStatusCode)
				throw Refusal(body);
			// The successful body is read as a JSON boolean such as true.
			return JsonConvert.DeserializeObject<bool>(body);
		}

		private async Task<string> GetAccessTokenAsync()
		{
			var token = await _settingsProvider.GetExtraDataAsync<string>(AccessTokenKey);
			// A stored token is returned as it stands, with no new sign-in.
			if (token != null)
				return token;

			var settings = await _settingsProvider.GetSettingsAsync();
			if (!settings.IsValid())
				throw new InvalidOperationException("The research settings hold no user name and password.");

			var form = new FormUrlEncodedContent(new Dictionary<string, string>
			{
				{ "grant_type", "password" },
				{ "username", settings.UserName },
				{ "password", settings.Password },
			});
			var response = await Http.PostAsync(new Uri(_oneIdUrl, "token"), form);
			var body = await response.Content.ReadAsStringAsync();
			if (!response.IsSuccessStatusCode)
				throw Refusal(body);

			token = (string)JObject.Parse(body)["access_token"];
			await _settingsProvider.SetExtraDataAsync(AccessTokenKey, token);
			return token;
		}

		private static Exception Refusal(string body)
		{
			// Reads the error and error_description fields, so "invalid_grant" turns into
			// "invalid_grant: " followed by the description.
			var error = JsonConvert.DeserializeObject<ErrorMessage>(body);
			return new UnauthorizedAccessException(error.Error + ": " + error.Error_description);
		}
	}
}
