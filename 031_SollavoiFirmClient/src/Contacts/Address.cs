/*
 * Describes one address of a contact as a name, a format, a kind, usage labels and a dictionary of
 * named parts.
 */
namespace Sollavo.iFirm.Client.Contacts
{
    using System.Collections.Generic;

    public class Address
    {
        public enum Kind
        {
            Other = 0,
            Postal = 1,
            Physical = 2
        }

        public string Name { get; set; }

        public string Format { get; set; }

        public Kind AddressKind { get; set; }

        public List<string> Usage { get; set; }

        public Dictionary<string, string> Items { get; set; }
    }
}
