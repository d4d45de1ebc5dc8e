/*
 * Defines a closed set of package descriptors, each with a name, numeric id, two-letter short name
 * and one-character code, and maps strings or ids back to them. Three static lookups cover short
 * name and code, both ignoring case, and id. A key with no entry yields None rather than null or
 * an exception. GetParentPackage picks a package from a name's length and its third character.
 */
namespace Sollavo.Etl.Support.Kman.Data
{
    using System;
    using System.Collections.Generic;
    using Sollavo.Core;

    public sealed class PackageInformation
    {
        private static readonly IDictionary<string, PackageInformation> ShortNameLookup;
        private static readonly IDictionary<string, PackageInformation> CharStringLookup;
        /// <summary>
        /// The empty dictionary assigned here is replaced by the one the static constructor builds.
        /// </summary>
        private static readonly IDictionary<int, PackageInformation> IdLookup = new Dictionary<int, PackageInformation>();

        public string Name { get; private set; }

        public int Id { get; private set; }

        public string ShortName { get; private set; }

        public string CharString { get; private set; }

        /// <summary>
        /// Returned by every lookup that finds no entry; its id of -1 lies outside the range the
        /// other instances use.
        /// </summary>
        public static PackageInformation None = new PackageInformation("None", -1, string.Empty, "@");
        /// <summary>
        /// Individual is the only package besides None whose code differs from the repeated-letter
        /// pattern; its short name is US.
        /// </summary>
        public static PackageInformation Individual = new PackageInformation("Individual", 0, "US", string.Empty);
        public static PackageInformation Scorp = new PackageInformation("SCorp", 1, "SS", "S");
        public static PackageInformation CCorp = new PackageInformation("CCorp", 2, "CC", "C");
        public static PackageInformation Partnership = new PackageInformation("Partnership", 3, "PP", "P");
        public static PackageInformation Fiduciary = new PackageInformation("Fiduciary", 4, "FF", "F");
        public static PackageInformation ClientOrganizer = new PackageInformation("ClientOrganizer", 5, "OO", "O");
        /// <summary>
        /// Ids are not contiguous: 6, 8 to 11 and 16 have no instance, so ParseId(6) returns None.
        /// </summary>
        public static PackageInformation EmployeeBenefits = new PackageInformation("EmployeeBenefits", 7, "BB", "B");
        public static PackageInformation EstateTax = new PackageInformation("EstateTax", 12, "EE", "E");
        public static PackageInformation GiftTax = new PackageInformation("GiftTax", 13, "GG", "G");
        public static PackageInformation ExemptOrg = new PackageInformation("ExemptOrg", 14, "XX", "X");
        public static PackageInformation Misc = new PackageInformation("Misc", 15, "MM", "M");
        public static PackageInformation PuertoRicoIndividual = new PackageInformation("PuertoRicoIndividual", 17, "PR", "U");
        public static PackageInformation PuertoRicoPartnership = new PackageInformation("PuertoRicoPartnership", 18, "DD", "D");
        public static PackageInformation PuertoRicoCorp = new PackageInformation("PuertoRicoCorp", 19, "RR", "R");

        /// <summary>
        /// Static field initializers run before this body in textual order, so every instance above
        /// already exists when the lookups are built.
        /// </summary>
        static PackageInformation()
        {
            ShortNameLookup = Sollavo.Core.StaticFieldLookupGenerator.CreateLookup<string, PackageInformation>(pi => pi.ShortName, StringComparer.OrdinalIgnoreCase);

            CharStringLookup = Sollavo.Core.StaticFieldLookupGenerator.CreateLookup<string, PackageInformation>(pi => pi.CharString, StringComparer.OrdinalIgnoreCase);

            IdLookup = Sollavo.Core.StaticFieldLookupGenerator.CreateLookup<int, PackageInformation>(pi => pi.Id);
        }

        private PackageInformation(string name, int id, string shortName, string charString)
        {
            Name = name;
            Id = id;
            ShortName = shortName;
            CharString = charString;
        }

        /// <summary>
        /// Shared by the three Parse methods; TryGetValue keeps a missing key from throwing and
        /// turns it into None.
        /// </summary>
        private static PackageInformation DoLookup<TKey>(IDictionary<TKey, PackageInformation> lookup, TKey key)
        {
            PackageInformation packageInformation;
            if (!lookup.TryGetValue(key, out packageInformation))
            {
                return None;
            }

            return packageInformation;
        }

        public static PackageInformation ParseShortName(string shortName)
        {
            return DoLookup(ShortNameLookup, shortName);
        }

        public static PackageInformation ParseCharString(string charString)
        {
            return DoLookup(CharStringLookup, charString);
        }

        public static PackageInformation ParseId(int id)
        {
            return DoLookup(IdLookup, id);
        }

        public static PackageInformation GetParentPackage(string name)
        {
            // Any two-character name maps to Individual, whatever its characters.
            if (name.Length == 2)
            {
                return Individual;
            }

            if (name.Length == 3)
            {
                // The third character is matched as a code: ABS gives S, which is Scorp, while an
                // unmatched character gives None.
                return ParseCharString(name[2].ToString());
            }

            // Any other length, such as one or four characters, is rejected here.
            throw new ArgumentException("Unable to resolve " + name + " to a Package", "name");
        }
    }
}
