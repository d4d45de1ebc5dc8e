using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

namespace Melrilix.Sync.ContactContracts
{
	/// <summary>
	/// Reads and writes the values of the contact XML. A missing or empty element reads as null;
	/// dates are written in the round-trip "O" format.
	/// </summary>
	public static class XmlExtensions
	{
		public static string GetString(this XPathNavigator nav)
		{
			return nav?.Value;
		}

		public static DateTime? GetDateTime(this XPathNavigator nav)
		{
			if (string.IsNullOrEmpty(nav?.Value))
				return null;

			return DateTime.Parse(nav.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		public static DateTime? ReadNullableElementDateTime(this XPathNavigator nav, string name)
		{
			return nav.SelectSingleNode(name).GetDateTime();
		}

		public static int? ReadNullableElementInt(this XPathNavigator nav, string name)
		{
			var value = nav.SelectSingleNode(name).GetString();
			return string.IsNullOrEmpty(value) ? null : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void WriteNullableElement(this XmlWriter writer, string name, DateTime? value)
		{
			writer.WriteElementString(name, value?.ToString("O"));
		}

		public static void WriteNullableElement(this XmlWriter writer, string name, int? value)
		{
			writer.WriteElementString(name, value?.ToString(CultureInfo.InvariantCulture));
		}
	}
}
