using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// A class that easy looking up of XML nodes
    /// </summary>
    public class XmlNodeLookup
    {
        private string _xml;
        /// <summary>
        /// Compiled regexes are cached per element name so repeated lookups reuse them; the cache
        /// is not thread-safe.
        /// </summary>
        private readonly Dictionary<string, Regex> _nodeContentLookups = new Dictionary<string, Regex>();
        private readonly Dictionary<string, Regex> _nodeLookups = new Dictionary<string, Regex>();
        /// <summary>
        /// The lookbehind and lookahead leave the tags out of the match, so only the text between
        /// them is returned or replaced; an optional namespace prefix is allowed.
        /// </summary>
        private const string ElementContentTemplate = @"(?<=<(.*:)?{0}\b[^>]*>)(\s*)(.|\n)*?(\s*)(?=</(.*:)?{0}>)";
        /// <summary>
        /// Matches the whole element, tags included; the lazy body stops at the first matching
        /// closing tag, so nested elements of the same name are not paired correctly.
        /// </summary>
        private const string ElementTemplate = @"<(.*:)?{0}\b[^>]*>(\s*)(.|\n)*?(\s*)</(.*:)?{0}>";
        /// <summary>
        /// The value is placed into the pattern as-is, so regex metacharacters in it act as pattern
        /// syntax.
        /// </summary>
        private const string ElementTemplateWithValue = @"<(.*:)?{0}\b[^>]*>(\s*){1}(\s*)</(.*:)?{0}>";

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlNodeLookup"/> class.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public XmlNodeLookup(string xml)
        {
            // Null and empty text are both rejected.
            if(string.IsNullOrEmpty(xml))
                throw new ArgumentNullException("xml");

            _xml = xml;
        }

        /// <summary>
        /// Gets the current XML.
        /// </summary>
        public string Xml
        {
            get {return _xml;}
        }

        /// <summary>
        /// Gets the regex for node contents.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The regex.</returns>
        private Regex GetRegexForNodeContent(string name)
        {
            Regex result;
            if(!_nodeContentLookups.TryGetValue(name, out result))
            {
                // The name is inserted into the pattern without escaping.
                result = new Regex(string.Format(ElementContentTemplate, name), RegexOptions.Compiled);
                _nodeContentLookups.Add(name,result);
            }

            return result;
        }

        /// <summary>
        /// Gets the regex for node.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The regex.</returns>
        private Regex GetRegexForNode(string name)
        {
            Regex result;
            if (!_nodeLookups.TryGetValue(name, out result))
            {
                result = new Regex(string.Format(ElementTemplate, name), RegexOptions.Compiled);
                _nodeLookups.Add(name, result);
            }

            return result;
        }

        /// <summary>
        /// Gets the regex for node having value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>The regex.</returns>
        private Regex GetRegexForNodeAndValue(string name, string value)
        {
            // Shares the element cache; the "+" separator keeps these keys apart from plain names
            // as long as names contain no "+".
            var key = name + "+" + value;
            Regex result;
            if (!_nodeLookups.TryGetValue(key, out result))
            {
                result = new Regex(string.Format(ElementTemplateWithValue, name, value), RegexOptions.Compiled);
                _nodeLookups.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="regEx">The reg ex.</param>
        /// <returns>The element.</returns>
        private string GetValue(Regex regEx)
        {
            // Only the first occurrence in the document is returned; null means no match.
            var result = regEx.Match(_xml);
            if (result.Success)
                return result.Value;

            return null;
        }

        /// <summary>
        /// Gets the element content.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The element.</returns>
        public string GetElementContent(string name)
        {
            var regEx = GetRegexForNodeContent(name);

            return GetValue(regEx);
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The element.</returns>
        public string GetElement(string name)
        {
            var regEx = GetRegexForNode(name);

            return GetValue(regEx);
        }

        /// <summary>
        /// Gets the element having value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>The element.</returns>
        public string GetElementHavingValue(string name, string value)
        {
            var regEx = GetRegexForNodeAndValue(name, value);

            return GetValue(regEx);
        }

        /// <summary>
        /// Replaces the content of the element.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newContent">The new content.</param>
        /// <returns>A new XML document with the new content.</returns>
        public string ReplaceElementContent(string name, string newContent)
        {
            var regEx = GetRegexForNodeContent(name);
            // Replaces every matching element, not only the first, and keeps the result as the new
            // current XML, so later lookups see the changes.
            _xml = regEx.Replace(_xml, m => newContent);

            return _xml;
        }

        /// <summary>
        /// Replaces the element.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newElement">The new element.</param>
        /// <returns></returns>
        public string ReplaceElement(string name, string newElement)
        {
            var regEx = GetRegexForNode(name);
            // Every match is replaced, and the stored XML is updated to the result.
            _xml = regEx.Replace(_xml, m => newElement);

            return _xml;
        }
    }
}
