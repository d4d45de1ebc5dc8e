using System.Globalization;
using System.Text;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// The names children are kept under in a store. A content is kept as "Type.Id"; a child
    /// container as "Id" (each definition holds one container type). Characters a file name may
    /// not hold (and '%') are written as %XX.
    /// </summary>
    internal static class StorageNames
    {
        private const string Reserved = "%\\/:*?\"<>|";

        public static string Escape(string text)
        {
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c < ' ' || Reserved.IndexOf(c) >= 0)
                    sb.Append('%').Append(((int)c).ToString("X2"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        public static string Unescape(string name)
        {
            var sb = new StringBuilder(name.Length);
            for (int i = 0; i < name.Length; i++)
            {
                int code;
                if (name[i] == '%' && i + 2 < name.Length
                    && int.TryParse(name.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                {
                    sb.Append((char)code);
                    i += 2;
                }
                else
                {
                    sb.Append(name[i]);
                }
            }
            return sb.ToString();
        }

        public static string Typed(string type, string id)
        {
            return Escape(type) + "." + Escape(id);
        }

        /// <summary>
        /// The id of a "Type.Id" name of the given type, or null for a name of another type.
        /// </summary>
        public static string IdOfTyped(string type, string name)
        {
            string prefix = Escape(type) + ".";
            return name.StartsWith(prefix) && name.Length > prefix.Length
                ? Unescape(name.Substring(prefix.Length))
                : null;
        }
    }
}
