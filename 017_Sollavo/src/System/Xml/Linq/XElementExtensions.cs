using System.Globalization;
using System.Linq;
using Sollavo.Core;

namespace System.Xml.Linq {
    /// <summary>
    /// Serialization and deserialization helper methods to convert between basic types and XAttributes (for Xml).
    /// </summary>
    /// <remarks>
    /// No <c>Save()</c> or <c>Load()</c> methods included on purpose since they're very useful for testing the serialization process.
    /// </remarks>
    public static class XElementExtensions {

        #region Extract Helpers

        /// <summary>
        /// These Extract overloads call the action only when the attribute exists and return the
        /// element so calls can be chained.
        /// </summary>
        public static XElement Extract(this XElement element, string name, Action<string> action) {
            var x = element.Attribute(name);
            if (x != null)
                action(x.Value);
            return element;
        }

        public static XElement Extract(this XElement element, string name, Action<int> action) {
            var x = element.Attribute(name);
            // Parse throws FormatException on bad text, and it uses the current culture.
            if (x != null)
                action(Int32.Parse(x.Value));
            return element;
        }

        public static XElement Extract(this XElement element, string name, Action<double> action) {
            var x = element.Attribute(name);
            // Parsing uses the invariant culture, matching the form XAttribute writes.
            if (x != null)
                action(Double.Parse(x.Value, CultureInfo.InvariantCulture));
            return element;
        }

        public static XElement Extract(this XElement element, string name, Action<bool> action) {
            var x = element.Attribute(name);
            if (x != null)
                action(Boolean.Parse(x.Value));
            return element;
        }

        /// <summary>
        /// Provides simplified access to enumeration attributes.
        /// </summary>
        public static T GetEnumAttribute<T>(this XElement element, string name, T defaultValue = default(T)) {
            var x = element.Attribute(name);
            if (x != null)
                return (T)Enum.Parse(typeof(T), x.Value, true);
            return defaultValue;
        }

        /// <summary>
        /// Simplifies access to int attributes by encapsulating the check to see if it's missing, and using a default value
        /// if it is, and using int.TryParse to get it instead of Parse (which will throw).
        /// </summary>
        public static int GetAttributeAsInt(this XElement element, string attribute, int defaultValue) {
            var attr = element.Attribute(attribute);
            if (attr == null)
                return defaultValue;
            int result;
            // Missing or unparsable text both give defaultValue.
            if (!int.TryParse(attr.Value, out result))
                return defaultValue;

            return result;
        }

        public static bool GetAttributeAsBool(this XElement element, string attribute, bool defaultValue) {
            var attr = element.Attribute(attribute);
            if (attr == null)
                return defaultValue;
            bool result;
            // bool.TryParse accepts only "True" or "False" in any case, with surrounding
            // whitespace; "1" gives the default.
            if (!bool.TryParse(attr.Value, out result))
                return defaultValue;

            return result;
        }

        public static string GetAttributeAsString(this XElement element, string attribute) {
            var attr = element.Attribute(attribute);
            if (attr != null)
                return attr.Value;
            return null;
        }

        /// <summary>
        /// Returns the value of the first attribute name in the list that exists on the element, or
        /// null if none exist.
        /// </summary>
        public static string GetFirstValue(this XElement element, params string[] attributes) {
            var attrs = from a in attributes
                        let v = element.Attribute(a)
                        where v != null
                        select v.Value;

            return attrs.FirstOrDefault();
        }

        public static Result<string> TryGetAttributeValue(this XElement element, string name, bool required) {
            var attr = element.Attribute(name);
            if (attr != null)
                return Result.Success(attr.Value);
            var msg = "Missing attribute {0} on element {1}".FormatWith(name, element.Name.LocalName);
            // A required attribute that is missing throws a plain Exception; an optional one comes
            // back as a failure Result.
            if (required)
                throw new Exception(msg);

            return Result.Failure<string>(msg);
        }

        public static string GetAttributeValue(this XElement element, string name, bool required = false, string defaultValue = null) {
            Result<string> maybe = element.TryGetAttributeValue(name, required);
            if (maybe.IsSuccess)
                return maybe.Value;
            return defaultValue;
        }

        public static T GetAttributeValue<T>(this XElement element, string name, bool required = false, T defaultValue = default(T)) {
            Result<string> maybe = element.TryGetAttributeValue(name, required);
            if (maybe.IsSuccess)
                return (T)Convert.ChangeType(maybe.Value, typeof(T), CultureInfo.InvariantCulture);

            return defaultValue;
        }

        #endregion

        #region Append Helpers

        /// <summary>
        /// Creates a new XAttribute with the given name, and with the value.
        /// </summary>
        /// <param name="name">The name of the XAttribute</param>
        /// <param name="value">The object to be converted to a string representation, which becomes the value of the new XAttribute.</param>
        /// <remarks>
        /// Since this returns the <paramref name="element"/>, these Append() methods can effectively be chained to get close to an initializer syntax.
        /// </remarks>
        public static XElement Append(this XElement element, string name, bool value) {
            // Booleans are always written, even false, unlike the string, int and double overloads
            // below.
            element.Add(new XAttribute(name, value));
            return element;
        }

        /// <summary>
        /// Creates a new XAttribute with the given name, and with the value, in the case of string value, only if it's not null or String.Empty
        /// </summary>
        /// <param name="name">The name of the XAttribute</param>
        /// <param name="value">The object to be converted to a string representation, which becomes the value of the new XAttribute.</param>
        /// <remarks>
        /// Since this returns the <paramref name="element"/>, these Append() methods can effectively be chained to get close to an initializer syntax.
        /// </remarks>
        public static XElement Append(this XElement element, string name, string value) {
            // A null or empty string adds nothing, so it reads back as missing.
            if (!String.IsNullOrEmpty(value))
                element.Add(new XAttribute(name, value));
            return element;
        }

        /// <summary>
        /// Creates a new XAttribute with the given name, and with the value, in the case of int value, only if it's not 0
        /// </summary>
        /// <param name="name">The name of the XAttribute</param>
        /// <param name="value">The object to be converted to a string representation, which becomes the value of the new XAttribute.</param>
        /// <remarks>
        /// Since this returns the <paramref name="element"/>, these Append() methods can effectively be chained to get close to an initializer syntax.
        /// </remarks>
        public static XElement Append(this XElement element, string name, int value) {
            // Zero is not written, so a reader must default to 0 to round-trip.
            if (value != 0)
                element.Add(new XAttribute(name, value));
            return element;
        }

        /// <summary>
        /// Creates a new XAttribute with the given name, and with the value, in the case of double value, only if it's not 0
        /// </summary>
        /// <param name="name">The name of the XAttribute</param>
        /// <param name="value">The object to be converted to a string representation, which becomes the value of the new XAttribute.</param>
        /// <remarks>
        /// Since this returns the <paramref name="element"/>, these Append() methods can effectively be chained to get close to an initializer syntax.
        /// </remarks>
        public static XElement Append(this XElement element, string name, double value) {
            // Because 0.0 == -0.0, negative zero is skipped too. NaN is not equal to 0, so NaN is
            // written.
            if (value != 0d)
                element.Add(new XAttribute(name, value));
            return element;
        }

        #endregion
    }
}
