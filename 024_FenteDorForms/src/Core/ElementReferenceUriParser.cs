/*
 * Parses URIs of a custom scheme whose path segments address a package, module, form and entry,
 * optionally preceded by a binder id GUID. Once RegisterSchema has registered it, Uri calls
 * InitializeAndValidate, which rejects URIs that mix names and numbers. Uri also calls
 * GetComponents, which builds every component from the original string, since the scheme has no
 * host, port, query or fragment. The static helpers share one segment layout: a leading GUID
 * shifts every later position up by one.
 */
using System;

namespace FenteDor.Forms.Core
{
	internal class ElementReferenceUriParser : GenericUriParser
	{
		#region Private Members

		internal const string SchemeName = "telrolix.forms";

		internal const string SchemeRoot = "telrolix.forms://";

		/// <summary>
		/// Set by OnRegister. GetComponents uses its length to strip the scheme prefix, so it stays
		/// empty until the parser is registered.
		/// </summary>
		private string _schemaName = string.Empty;

		private int _defaultPort;

		/// <summary>
		/// Allows a URI with no authority and treats no part of it as a query.
		/// </summary>
		private static GenericUriParserOptions DefaultOptions = GenericUriParserOptions.AllowEmptyAuthority | GenericUriParserOptions.NoQuery;

		#endregion // Private Members

		public ElementReferenceUriParser() : base(DefaultOptions)
		{
		}

		/// <summary>
		/// Returns the package, module, form and entry segments in that order, each cleaned, with
		/// an empty string where the URI is too short.
		/// </summary>
		private static string[] GetReferenceSegments(Uri uri, bool hasBinderReference)
		{
			return new string[4]
			{
				GetSegment(uri, ElementReferenceUriSegment.Package, hasBinderReference),
				GetSegment(uri, ElementReferenceUriSegment.Module, hasBinderReference),
				GetSegment(uri, ElementReferenceUriSegment.Form, hasBinderReference),
				GetSegment(uri, ElementReferenceUriSegment.Entry, hasBinderReference)
			};
		}

		/// <summary>
		/// BinderId is always segment 0. The other positions are numbered 1 to 4 and shifted down
		/// by one when there is no binder id.
		/// </summary>
		private static string GetSegment(Uri uri, ElementReferenceUriSegment segment, bool hasBinderReference)
		{
			switch (segment)
			{
			case ElementReferenceUriSegment.BinderId:
				return GetSegment(uri, 0);
			case ElementReferenceUriSegment.Package:
				return GetSegment(uri, TranslateSegmentIndex(1, hasBinderReference));
			case ElementReferenceUriSegment.Module:
				return GetSegment(uri, TranslateSegmentIndex(2, hasBinderReference));
			case ElementReferenceUriSegment.Form:
				return GetSegment(uri, TranslateSegmentIndex(3, hasBinderReference));
			case ElementReferenceUriSegment.Entry:
				return GetSegment(uri, TranslateSegmentIndex(4, hasBinderReference));
			default:
				return string.Empty;
			}
		}

		private static bool ContainsBinderId(Uri uri)
		{
			return IsGuid(GetSegment(uri, ElementReferenceUriSegment.BinderId, true));
		}

		/// <summary>
		/// A value counts as by name when it contains any non-digit. An all-digit entry value above
		/// 1000 also counts as a name. For example, "Main" and entry "1500" are by name, while "12"
		/// and entry "1000" are by number.
		/// </summary>
		private static bool ElementIsByName(string inValue, bool isEntryElement)
		{
			int index = 0;
			while (index < inValue.Length)
			{
				char c = inValue[index];
				if (!char.IsNumber(c))
				{
					return true;
				}
				else
				{
					index++;
					continue;
				}
			}
			if (isEntryElement)
			{
				return Convert.ToInt32(inValue) > 1000;
			}
			return false;
		}

		/// <summary>
		/// For example, Entry has base 4, so it is segment 4 after a binder id and segment 3
		/// without one.
		/// </summary>
		private static int TranslateSegmentIndex(int indexBase, bool hasBinderReference)
		{
			if (!hasBinderReference)
			{
				return indexBase - 1;
			}
			return indexBase;
		}

		/// <summary>
		/// An index past the end yields an empty string instead of throwing.
		/// </summary>
		private static string GetSegment(string[] segments, int index)
		{
			if (index >= segments.Length)
			{
				return string.Empty;
			}
			else
			{
				return CleanSegment(segments[index]);
			}
		}

		private static string GetSegment(Uri uri, int index)
		{
			return GetSegment(uri.Segments, index);
		}

		/// <summary>
		/// A string shorter than 32 characters is rejected before parsing, and a parse failure
		/// returns false instead of throwing.
		/// </summary>
		private static bool IsGuid(string segment)
		{
			if (string.IsNullOrEmpty(segment))
			{
				return false;
			}
			if (segment.Length < 32)
			{
				return false;
			}
			try
			{
				new Guid(segment);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		private static string CleanSegment(string segment)
		{
			// Uri.Segments keep their trailing slash, which is removed before URL-decoding, so
			// "Form%20A/" becomes "Form A".
			return System.Web.HttpUtility.UrlDecode(segment.TrimEnd(new char[]
			{
				'/'
			}));
		}

		/// <summary>
		/// Only the text before the first colon is judged. Returns true when that text has the
		/// required style.
		/// </summary>
		private static bool ValidateSegment(string segmentValue, bool isEntryElement, bool requireNames)
		{
			string[] parts = segmentValue.Split(new char[]
			{
				':'
			});
			bool isByName = ElementIsByName(parts[0], isEntryElement);
			if (requireNames)
			{
				return isByName;
			}
			return !isByName;
		}

		/// <summary>
		/// Once the base checks pass, every segment after any binder id must share the style of the
		/// package segment: all by name or all by number. A URI holding only a binder id passes.
		/// </summary>
		protected override void InitializeAndValidate(Uri uri, out UriFormatException parsingError)
		{
			base.InitializeAndValidate(uri, out parsingError);
			if (parsingError != null)
			{
				return;
			}
			string[] segments = uri.Segments;
			int segmentIndex = 0;
			if (ContainsBinderId(uri))
			{
				segmentIndex++;
				if (segmentIndex >= segments.Length)
				{
					return;
				}
			}
			bool isValid = true;
			bool isByName = IsByName(uri);
			while (segmentIndex < segments.Length && isValid)
			{
				// Only the segment at the entry position is treated as an entry, so the above-1000
				// rule applies to it alone.
				bool isEntryElement = segmentIndex == TranslateSegmentIndex(4, ContainsBinderId(uri));
				isValid = ValidateSegment(GetSegment(segments, segmentIndex), isEntryElement, isByName);
				segmentIndex++;
			}
			if (!isValid)
			{
				parsingError = new UriFormatException("Mixed name and number BinderElement values is not allowed");
			}
		}

		/// <summary>
		/// Stores the registered scheme name and port for use by GetComponents.
		/// </summary>
		protected override void OnRegister(string schemeName, int defaultPort)
		{
			_schemaName = schemeName;
			_defaultPort = defaultPort;
		}

		/// <summary>
		/// User info, host, port, query and fragment are always empty. Composite requests are built
		/// by calling this method again for each of their parts.
		/// </summary>
		protected override string GetComponents(Uri uri, UriComponents components, UriFormat format)
		{
			string originalString = uri.OriginalString;
			switch (components)
			{
			case UriComponents.Scheme:
				return _schemaName;
			case UriComponents.UserInfo:
				return string.Empty;
			case UriComponents.Host:
				return string.Empty;
			case UriComponents.StrongPort:
				return GetComponents(uri, UriComponents.Port, format);
			case UriComponents.Port:
				return string.Empty;
			case UriComponents.Host | UriComponents.Port:
				return string.Empty;
			case UriComponents.Path:
				// Skips the scheme name plus "://" in the original string; everything after that
				// is the path.
				return originalString.Substring(_schemaName.Length + 3);
			case UriComponents.Query:
				return string.Empty;
			case UriComponents.Fragment:
				return string.Empty;
			case UriComponents.SerializationInfoString:
				// Comes out as scheme + "://" + path, because the user info and host-and-port
				// parts are empty.
				return GetComponents(uri, UriComponents.Scheme, format) + "://" + GetComponents(uri, UriComponents.UserInfo, format) + GetComponents(uri, UriComponents.HostAndPort, format) + GetComponents(uri, UriComponents.PathAndQuery, format);
			case UriComponents.Path | UriComponents.KeepDelimiter:
				return GetComponents(uri, UriComponents.Path, format);
			case UriComponents.PathAndQuery:
				return GetComponents(uri, UriComponents.Path | UriComponents.KeepDelimiter, format);
			case UriComponents.Query | UriComponents.KeepDelimiter:
				return GetComponents(uri, UriComponents.Query, format);
			case UriComponents.HttpRequestUrl:
				return GetComponents(uri, UriComponents.SchemeAndServer, format) + GetComponents(uri, UriComponents.PathAndQuery, format);
			case UriComponents.HostAndPort:
				return GetComponents(uri, UriComponents.Host | UriComponents.Port, format);
			case UriComponents.SchemeAndServer:
				return GetComponents(uri, UriComponents.Scheme, format);
			case UriComponents.AbsoluteUri:
				return GetComponents(uri, UriComponents.SerializationInfoString, format);
			case UriComponents.StrongAuthority:
				// Since user info and port are both empty, this yields just ":".
				return GetComponents(uri, UriComponents.UserInfo, format) + ":" + GetComponents(uri, UriComponents.StrongPort, format);
			default:
				return string.Empty;
			}
		}

		#region Internal Members

		/// <summary>
		/// The package segment sets the naming style for the whole URI.
		/// </summary>
		internal static bool IsByName(Uri uri)
		{
			return ElementIsByName(GetSegment(uri, ElementReferenceUriSegment.Package, ContainsBinderId(uri)), false);
		}

		internal static string[] GetReferenceSegments(Uri uri)
		{
			return GetReferenceSegments(uri, ContainsBinderId(uri));
		}

		internal static bool HasBinderId(Uri uri)
		{
			string segment = GetSegment(uri, ElementReferenceUriSegment.BinderId, true);
			return IsGuid(segment);
		}

		internal static Guid GetBinderId(Uri uri)
		{
			string segment = GetSegment(uri, ElementReferenceUriSegment.BinderId, true);
			if (!IsGuid(segment))
			{
				throw new FormEngineException("ElementReferenceUri does not contain a BinderId segment");
			}
			return new Guid(segment);
		}

		/// <summary>
		/// Registers with port -1, meaning no default port. The IsKnownScheme check lets repeated
		/// calls pass, because UriParser.Register throws for a scheme that is already registered.
		/// </summary>
		internal static void RegisterSchema()
		{
			if (!UriParser.IsKnownScheme(ElementReferenceUriParser.SchemeName))
			{
				UriParser.Register(new ElementReferenceUriParser(), ElementReferenceUriParser.SchemeName, -1);
			}
		}

		#endregion // Internal Members
	}
}
