using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Sollavo.Taxes.ElectronicFiling.Proxy;

namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// Reads the federal submission type of an efile from the return type in its return header.
    /// </summary>
    public static class SubmissionManifestEfileTypeHelper
    {
        /// <summary>
        /// The first ReturnType (or ReturnTypeCd) element of the efile names the type, for example
        /// 1040 gives Item1040.
        /// </summary>
        public static IRSSubmissionManifestFederalSubmissionType GetSubmissionTypeFromEfile(string efileFileName)
        {
            if (string.IsNullOrEmpty(efileFileName))
            {
                throw new ArgumentNullException("efileFileName");
            }

            var efile = new XmlDocument();
            efile.XmlResolver = null;
            efile.Load(efileFileName);
            var returnType = efile.SelectSingleNode("//*[local-name()='ReturnType' or local-name()='ReturnTypeCd']");
            if (returnType == null)
            {
                throw new FormatException("No return type in efile " + efileFileName);
            }

            return ParseXmlEnum<IRSSubmissionManifestFederalSubmissionType>(returnType.InnerText.Trim());
        }

        /// <summary>
        /// Finds the enum member whose XmlEnum name (or own name) is the given text.
        /// </summary>
        internal static T ParseXmlEnum<T>(string text)
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var xmlEnum = field.GetCustomAttributes(typeof(XmlEnumAttribute), false).Cast<XmlEnumAttribute>().FirstOrDefault();
                if (String.Equals(xmlEnum != null ? xmlEnum.Name : field.Name, text, StringComparison.OrdinalIgnoreCase))
                {
                    return (T)field.GetValue(null);
                }
            }

            throw new ArgumentOutOfRangeException("text", text, "Not a " + typeof(T).Name);
        }
    }
}
