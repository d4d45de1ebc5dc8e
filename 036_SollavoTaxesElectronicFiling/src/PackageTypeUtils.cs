/*
 * Maps package short strings and agency ids to package types and package characters. A short
 * string is first turned into an EfilePackageType through packageByShortString. That type is then
 * turned into a character through packageChar, and a miss at either step falls back to none or to
 * a space.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// Lookups between the agency id, the package short strings ("US", "CC", ...), their package
    /// characters and EfilePackageType.
    /// </summary>
    public class PackageTypeUtils
    {
        private const string FederalAgencyId = "US";

        /// <summary>
        /// The keys ignore case, so "cc" and "CC" both give ccorp. A null key throws
        /// ArgumentNullException in TryGetValue.
        /// </summary>
        private static readonly Dictionary<string, EfilePackageType> packageByShortString =
            new Dictionary<string, EfilePackageType>(StringComparer.OrdinalIgnoreCase)
            {
                { "US", EfilePackageType.individual },
                { "SS", EfilePackageType.scorp },
                { "CC", EfilePackageType.ccorp },
                { "PP", EfilePackageType.partnership },
                { "FF", EfilePackageType.fiduciary },
                { "BB", EfilePackageType.EmplBenefitR },
                { "EE", EfilePackageType.EstateTax },
                { "GG", EfilePackageType.GiftTax },
                { "XX", EfilePackageType.ExemptOrgR },
                { "MM", EfilePackageType.Misc }
            };

        /// <summary>
        /// EfilePackageType.none has no entry, which is why an unknown short string ends with a
        /// space. Some characters differ from the first letter of the short string, for example
        /// EstateTax ("EE") is 'W'.
        /// </summary>
        private static readonly Dictionary<EfilePackageType, char> packageChar =
            new Dictionary<EfilePackageType, char>
            {
                { EfilePackageType.individual, 'I' },
                { EfilePackageType.scorp, 'S' },
                { EfilePackageType.ccorp, 'C' },
                { EfilePackageType.partnership, 'P' },
                { EfilePackageType.fiduciary, 'F' },
                { EfilePackageType.EmplBenefitR, 'B' },
                { EfilePackageType.EstateTax, 'W' },
                { EfilePackageType.GiftTax, 'G' },
                { EfilePackageType.ExemptOrgR, 'X' },
                { EfilePackageType.Misc, 'M' }
            };

        public bool IsFederalAgency(string agencyId)
        {
            // The compare ignores case, so "us" counts as federal. A null agencyId is not federal.
            return String.Equals(agencyId, FederalAgencyId, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// An unknown short string gives EfilePackageType.none.
        /// </summary>
        public EfilePackageType PackageTypeFromPackageShortString(string packageShortString)
        {
            EfilePackageType packageType;
            return packageByShortString.TryGetValue(packageShortString, out packageType) ? packageType : EfilePackageType.none;
        }

        /// <summary>
        /// An unknown short string gives a space.
        /// </summary>
        public char PackageCharFromPackageShortString(string packageShortString)
        {
            char packageCharacter;
            // "ee" gives EstateTax, then 'W'. "ZZ" gives none, which packageChar does not hold, so
            // the result is ' '.
            return packageChar.TryGetValue(PackageTypeFromPackageShortString(packageShortString), out packageCharacter) ? packageCharacter : ' ';
        }
    }
}
