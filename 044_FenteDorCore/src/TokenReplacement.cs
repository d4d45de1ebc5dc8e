/*
 * Expands ${dispatch:name} tokens by finding a provider for the dispatch name, formatting its
 * value and writing the result back into the template. Process clears the recursion guard and
 * calls ProcessInternal, which walks the matches from last to first and passes each one to
 * ProcessToken. A value that itself holds tokens is expanded recursively. Replace splices the
 * value in, while Overlay writes it over the token's span. The providers and the guard are
 * instance state, shared by every call on the same object, including the static Default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using FenteDor.Core.Properties;
using Serilog;

namespace FenteDor.Core
{
	  public class TokenReplacement
	  {
			/// <summary>
			/// Provide access to the Serilog logging.
			/// </summary>
			private static readonly ILogger _log = Log.ForContext<TokenReplacement>();

			private static RegexOptions _options = RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline;

			public static TokenReplacement Default { get; } = new TokenReplacement();

			/// <summary>
			/// Matches "${", a word dispatch name, any one separator character, and a token name of
			/// letters, digits, "_", "-" or ".". It then takes an optional ",[-]digits" alignment,
			/// an optional ":format" up to the next "}", and the closing brace. For
			/// "${builtin:date:yyyy-MM-dd}" the dispatch is "builtin", the token is "date" and the
			/// format is ":yyyy-MM-dd".
			/// </summary>
			private const string _tokenResolverRegexString = @"(?<dispatchGroup>\${1}\{{1}(?<dispatchName>\w+).{1}(?<tokenName>[a-zA-Z_0-9\-\.]+)){1}(?<alignment>\,{1}\-{0,1}\d+){0,1}(?<formatString>\:[^}]+){0,1}\}";

			private readonly Dictionary<string, ITokenValueProvider> _providers = new(StringComparer.OrdinalIgnoreCase);

			/// <summary>
			/// Used as a set of the token texts being resolved right now. Meeting one again means a
			/// value has expanded back into its own token.
			/// </summary>
			private readonly Dictionary<string, object?> _processedTokens = new(StringComparer.OrdinalIgnoreCase);

			private readonly Regex _regex = new(_tokenResolverRegexString, _options);

			private readonly Regex _containsRegex = new(_tokenResolverRegexString, _options);

			public TokenReplacement()
			{
				 AddDefaultProviders();
			}

			/// <summary>
			/// The default providers are registered first, so a provider with the same name
			/// replaces the built-in one.
			/// </summary>
			public TokenReplacement(ITokenValueProvider provider)
				 : this()
			{
				 AddProvider(provider);
			}

			public TokenReplacement(IEnumerable<ITokenValueProvider> tokenResolvers) : this()
			{
				 foreach (ITokenValueProvider provider in tokenResolvers)
				 {
					  AddProvider(provider);
				 }
			}

			private string ProcessInternal(string template, TokenReplacementOptions options)
			{
				 if (string.IsNullOrEmpty(template))
				 {
					  return string.Empty;
				 }

				 StringBuilder stringBuilder = new StringBuilder(template);

				 foreach (Match match in GetMatches(_regex, template))
				 {
					  var token = new RegExMatchReplacementToken(match);
					  ProcessToken(options, stringBuilder, token);
				 }

				 return stringBuilder.ToString();
			}

			private void AddDefaultProviders()
			{
				 AddProvider(new BuiltinTokenValueProvider());
				 AddProvider(new AppSettingsTokenValueProvider());
				 AddProvider(new EnvironmentTokenValueProvider());
			}

			private ITokenValueProvider GetProvider(IToken token)
			{
				 _providers.TryGetValue(token.DispatchName, out ITokenValueProvider provider);
				 return provider;
			}

			private static void ClearToken(StringBuilder stringBuilder, int tokenStart, int tokenLength)
			{
				 for (int i = tokenStart; i < tokenStart + tokenLength; i++)
				 {
					  stringBuilder[i] = ' ';
				 }
			}

			private static void OverlayTokenValue(StringBuilder stringBuilder, string replacementValue, IToken token)
			{
				 int tokenStart = token.MatchStart;
				 int tokenLength = token.MatchLength;
				 ClearToken(stringBuilder, tokenStart, tokenLength);

				 for (int i = 0; i < replacementValue.Length; i++)
				 {
					  int c = tokenStart + i;

					  // Characters past the cleared span overwrite following spaces, are inserted
					  // before a carriage return, and are otherwise skipped; characters past the
					  // end are appended. A shorter value leaves the rest of the span as spaces,
					  // so the template keeps its length.
					  if (c < stringBuilder.Length)
					  {
							if (stringBuilder[c] == ' ')
							{
								 stringBuilder[c] = replacementValue[i];
							}
							else if (stringBuilder[c] == '\r')
							{
								 stringBuilder.Insert(c, replacementValue[i]);
							}
					  }
					  else
					  {
							stringBuilder.Append(replacementValue[i]);
					  }
				 }
			}

			private bool ContainsTokens(string replacementValue)
			{
				 return GetMatches(_containsRegex, replacementValue).Count > 0;
			}

			private void ProcessToken(TokenReplacementOptions options, StringBuilder stringBuilder, IToken token)
			{
				 if (_processedTokens.ContainsKey(token.MatchText))
				 {
					  throw new TokenReplacementException(Resources.TokenReplacementRecursiveToken, token.MatchText);
				 }

				 var provider = GetProvider(token);

				 // A token whose dispatch name has no provider is left in the text unchanged.
				 if (provider != null)
				 {
					  _processedTokens.Add(token.MatchText, null);

					  var value = provider.GetValue(token);
					  string format = token.StandardFormatString;
					  // For example, a DateTime value with format ":yyyy-MM-dd" is formatted
					  // through "{0:yyyy-MM-dd}" in the current UI culture.
					  string replacementValue = string.Format(CultureInfo.CurrentUICulture, format, value);

					  if (ContainsTokens(replacementValue))
					  {
							replacementValue = ProcessInternal(replacementValue, options);
					  }

					  if (options == TokenReplacementOptions.Overlay)
					  {
							OverlayTokenValue(stringBuilder, replacementValue, token);
					  }
					  else if (options == TokenReplacementOptions.Replace)
					  {
							ReplaceTokenValue(stringBuilder, replacementValue, token);
					  }

					  // Removed only after a successful resolve. If an exception leaves the entry
					  // behind, the next Process call clears it.
					  _processedTokens.Remove(token.MatchText);
				 }
			}

			private static void ReplaceTokenValue(StringBuilder stringBuilder, string replacementValue, IToken token)
			{
				 int tokenStart = token.MatchStart;
				 int tokenLength = token.MatchLength;

				 stringBuilder.Remove(tokenStart, tokenLength);
				 stringBuilder.Insert(tokenStart, replacementValue);
			}

			/// <summary>
			/// Gets the matches, from last to first match found.
			/// </summary>
			/// <param name="regex">The regex.</param>
			/// <param name="template">The template.</param>
			/// <returns></returns>
			private static List<Match> GetMatches(Regex regex, string template)
			{
				 List<Match> matches = new List<Match>();

				 foreach (Match match in regex.Matches(template))
				 {
					  matches.Add(match);
				 }

				 // We reverse the matches so the matches with the highest index come first, so that if we're not
				 // replacing in place (Replace option), the indexes will remain correct, since we're working
				 // from the end of string to beginning.
				 matches.Reverse();
				 return matches;
			}

			public void AddProvider(ITokenValueProvider provider)
			{
				 // Providers are keyed by Name, ignoring case, and a later provider with the same
				 // name replaces the earlier one.
				 _providers[provider.Name] = provider;
			}

			public string Process(string template, TokenReplacementOptions options)
			{
				 _processedTokens.Clear();
				 var value = ProcessInternal(template, options);

				 _log.Verbose("Resolved {Template} to {Value}", template, value);

				 return value;
			}

			public string Process(string template)
			{
				 return Process(template, TokenReplacementOptions.Overlay);
			}
	  }
}
