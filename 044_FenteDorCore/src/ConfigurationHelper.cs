using System;
using System.Configuration;
using System.Globalization;
using System.Xml.XPath;
using FenteDor.Core.Properties;

namespace FenteDor.Core
{
	/// <summary>
	/// Provides a set of methods for working with configuration information.
	/// </summary>
	public static class ConfigurationHelper
	{
		/// <summary>
		/// Gets the attribute value.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">The name of the attribute.</param>
		/// <param name="isRequired">Is this a required attribute?</param>
		/// <returns>Value of the <paramref name="attributeName"/>.</returns>
		public static string GetAttributeValue(IXPathNavigable node, string attributeName, bool isRequired)
		{
			// Resolves tokens by default.
			return GetAttributeValue(node, attributeName, isRequired, true);
		}

		/// <summary>
		/// Gets the attribute value.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">The name of the attribute.</param>
		/// <param name="isRequired">Is this a required attribute?</param>
		/// <param name="replaceTokens">if set to <c>true</c>, tokens in the attribute's value will be resolved.</param>
		/// <returns>Value of the <paramref name="attributeName"/>.</returns>
		public static string GetAttributeValue(IXPathNavigable node, string attributeName, bool isRequired, bool replaceTokens)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// An empty attribute name is rejected with the same exception as null.
			if (string.IsNullOrEmpty(attributeName))
			{
				throw new ArgumentNullException("attributeName");
			}

			XPathNavigator navigator = node.CreateNavigator();
			// A missing attribute reads as an empty string, so missing and empty values are
			// treated alike.
			string value = navigator.GetAttribute(attributeName, string.Empty);

			if (String.IsNullOrEmpty(value))
			{
				if (isRequired)
				{
					// The message includes the node's outer XML so the offending element can be
					// found in the configuration.
					throw CreateException(Resources.ConfigurationMissingRequiredAttribute, attributeName, navigator.OuterXml);
				}
				else
				{
					return string.Empty;
				}
			}

			if (replaceTokens == false)
			{
				return value;
			}

			// Resolution uses Replace mode, so the returned value's length follows the resolved
			// values rather than the raw attribute.
			return ReplaceTokens(value);
		}

		/// <summary>
		/// Creates a <see cref="System.Configuration.ConfigurationErrorsException"/>.
		/// </summary>
		/// <param name="format">A System.String containing zero or more format items.</param>
		/// <param name="args">An System.Object array containing zero or more objects to format.</param>
		/// <returns>A <see cref="System.Configuration.ConfigurationErrorsException"/>.</returns>
		public static ConfigurationErrorsException CreateException(string format, params Object[] args)
		{
			// Formats with the current culture. The format's placeholders must match args, or
			// string.Format throws.
			return new ConfigurationErrorsException
				(String.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Creates a <see cref="System.Configuration.ConfigurationErrorsException"/>.
		/// </summary>
		/// <param name="format">A System.String containing zero or more format items.</param>
		/// <param name="inner">The exception that is the cause of the current exception</param>
		/// <param name="args">An System.Object array containing zero or more objects to format.</param>
		/// <returns>A <see cref="System.Configuration.ConfigurationErrorsException"/>.</returns>
		public static ConfigurationErrorsException CreateException(string format, Exception inner, params Object[] args)
		{
			return new ConfigurationErrorsException
				(String.Format(CultureInfo.CurrentCulture, format, args), inner);
		}

		public static string ReplaceTokens(string data)
		{
			// Uses the shared Default instance. Replace mode splices each value in, unlike the
			// Overlay default of Process(string).
			return TokenReplacement.Default.Process(data, TokenReplacementOptions.Replace);
		}
	}
}
