/*
 * Finds and replaces XML elements by tag name in one stored string, using regular expressions
 * instead of an XML parser. Patterns are formatted from the templates and cached per name, or per
 * name and value, so repeated lookups reuse compiled regexes. Lookups return the first match or
 * null; replacements return a new string and leave the stored text as it is.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sollavo.Aldeno.CommonUtils
{
	public class XmlNodeLookup
	{
		private string _xml;
		private Dictionary<string, Regex> _nodeContentLookups = new Dictionary<string, Regex>();
		private Dictionary<string, Regex> _nodeLookups = new Dictionary<string, Regex>();

		public XmlNodeLookup( string xml )
		{
			if (string.IsNullOrEmpty (xml))
			{
				throw new ArgumentNullException ("xml");
			}
			_xml = xml;
		}

		/// <summary>
		/// {0} is the element name, matched with any namespace prefix; the lookbehind and lookahead
		/// keep the tags out of the match, so only the text between them is captured, taken lazily
		/// up to the first closing tag of that name.
		/// </summary>
		private const string ElementContentTemplate = @"(?<=<(.*:)?{0}\b[^>]*>)(\s*)(.|\n)*?(\s*)(?=</(.*:)?{0}>)";
		private const string ElementTemplate = @"<(.*:)?{0}\b[^>]*>(\s*)(.|\n)*?(\s*)</(.*:)?{0}>";
		private const string ElementTemplateWithValue = @"<(.*:)?{0}\b[^>]*>(\s*){1}(\s*)</(.*:)?{0}>";

		private Regex GetRegexForNodeContent( string name )
		{
			Regex result;
			if ( !_nodeContentLookups.TryGetValue( name, out result ) )
			{
				result = new Regex( string.Format( ElementContentTemplate, name ), RegexOptions.Compiled );
				_nodeContentLookups.Add( name, result );
			}
			return result;
		}

		private Regex GetRegexForNode( string name )
		{
			Regex result;
			if ( !_nodeLookups.TryGetValue( name, out result ) )
			{
				result = new Regex( string.Format( ElementTemplate, name ), RegexOptions.Compiled );
				_nodeLookups.Add( name, result );
			}
			return result;
		}

		private Regex GetRegexForNodeAndValue( string name, string value )
		{
			// These keys share _nodeLookups with the plain names, with '+' separating name from
			// value.
			string key = name + '+' + value;
			Regex result;
			if ( !_nodeLookups.TryGetValue( key, out result ) )
			{
				result = new Regex( string.Format( ElementTemplateWithValue, name, value ), RegexOptions.Compiled );
				_nodeLookups.Add( key, result );
			}
			return result;
		}

		private string GetValue(Regex regEx)
		  {
			 Match match = regEx.Match( _xml );
			 if ( match.Success )
			 {
				return match.Value;
			 }
			 return null;
		  }

		public string GetElementContent(string name)
		  {
			 Regex regEx = GetRegexForNodeContent(name);
			 return GetValue(regEx);
		  }

		public string GetElement(string name)
		  {
			 Regex regEx = GetRegexForNode(name);
			 return GetValue(regEx);
		  }

		public string GetElementHavingValue(string name, string value)
		  {
			 Regex regEx = GetRegexForNodeAndValue(name, value);
			 return GetValue(regEx);
		  }

		public string ReplaceElementContent(string name, string newContent)
		  {
			 Regex regEx = GetRegexForNodeContent(name);
			 // The lambda inserts newContent literally, with no $ substitution, at every match.
			 return regEx.Replace(_xml, m => newContent);
		  }

		public string ReplaceElement(string name, string newElement)
		  {
			 Regex regEx = GetRegexForNode(name);
			 return regEx.Replace(_xml, m => newElement);
		  }
	}
}
