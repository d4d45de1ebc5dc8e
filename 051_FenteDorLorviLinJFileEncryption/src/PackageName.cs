/*
 * Defines a fixed set of package descriptors, each pairing a display name, a numeric id, a
 * two-character short name and a one-letter code. The private constructor means every instance is
 * one of the public static fields below. The two Parse overloads map a legacy numeric id or a
 * case-insensitive name back to that shared instance, and fall back to None. JFileEncryptor uses
 * Letter in J-file names and Id as the key-data byte, and KeyData uses ShortName in the
 * passphrase.
 */
using System;

namespace FenteDor.LorviLin.JFileEncryption
{
    public sealed class PackageName
    {
        private string _name;
        private int _id;
        private string _shortName;
        private string _letter;
        
        // Package Name
        public string Name
        {
            get { return _name; }
        }

        // Package ID
        public int Id
        {
            get { return _id; }
        }

        // Package Short Name
        public string ShortName
        {
            get { return _shortName; }
        }

        // Package Letter
        public string Letter
        {
            get { return _letter; }
        }

        /// <summary>
        /// The letter is stored only when non-empty, so None's Letter stays null. String
        /// concatenation treats null as empty, so GetJFileName would add no letter after "J".
        /// </summary>
        private PackageName(string name, int id, string shortName, string letter)
        {
            _name = name;
            _id = id;
            _shortName = shortName;
            if (!string.IsNullOrEmpty(letter))
            {
                _letter = letter;
            }
        }

        /// <summary>
        /// Both Parse overloads return this for unrecognized input. Its Id of -1 is outside the
        /// byte range, so Convert.ToByte in GeneratePassphrase throws OverflowException for an
        /// unknown package name.
        /// </summary>
        public static PackageName None = new PackageName("None", -1, string.Empty, string.Empty);

        /// <summary>
        /// The short name and letter need not share a character: this entry yields a passphrase
        /// segment "US" and a file name starting "JI".
        /// </summary>
        public static PackageName Individual = new PackageName("Individual", 0, "US", "I");

        public static PackageName Fiduciary = new PackageName("Fiduciary", 1, "FF", "F");

        public static PackageName SCorp = new PackageName("SCorp", 2, "SS", "S");

        public static PackageName CCorp = new PackageName("CCorp", 3, "CC", "C");

        public static PackageName Partnership = new PackageName("Partnership", 4, "PP", "P");

        public static PackageName Misc = new PackageName("Misc", 5, "MM", "M");

        public static PackageName ExemptOrgR = new PackageName("ExemptOrgR", 6, "XX", "X");

        public static PackageName EmplBenefitR = new PackageName("EmplBenefitR", 7, "BB", "B");

        /// <summary>
        /// The letter U differs from the P used by Partnership, so the two packages get distinct
        /// J-file prefixes ("JU" versus "JP").
        /// </summary>
        public static PackageName PuertoRicoInd = new PackageName("PuertoRicoInd", 8, "PR", "U");

        public static PackageName EstateTax = new PackageName("EstateTax", 9, "EE", "E");

        public static PackageName GiftTax = new PackageName("GiftTax", 10, "GG", "G");

        public static PackageName PuertoRicoPartnership = new PackageName("PuertoRicoPartnership", 11, "DD", "D");

        public static PackageName PuertoRicoCorp = new PackageName("PuertoRicoCorp", 12, "RR", "R");

        /// <summary>
        /// Each case returns the field whose Id equals the number, so Parse(x.Id) gives back x.
        /// KeyData stores the id as a byte and passes it here to recover ShortName.
        /// </summary>
        public static PackageName Parse(int legacyPackage)
        {
            switch (legacyPackage)
            {
                case 0:
                {
                    return Individual;
                }	
                case 1:
                {
                    return Fiduciary;
                }
                case 2:
                {
                    return SCorp;
                }
                case 3:
                {
                    return CCorp;
                }
                case 4:
                {
                    return Partnership;
                }
                case 5:
                {
                    return Misc;
                }
                case 6:
                {
                    return ExemptOrgR;
                }
                case 7:
                {
                    return EmplBenefitR;
                }
                case 8:
                {
                    return PuertoRicoInd;
                }
                case 9:
                {
                    return EstateTax;
                }
                case 10:
                {
                    return GiftTax;
                }
                case 11:
                {
                    return PuertoRicoPartnership;
                }
                case 12:
                {
                    return PuertoRicoCorp;
                }           
                default:
                {
                    return None;
                }
            }
        }

        /// <summary>
        /// Matches only the Name value, lower-cased invariantly, so "SCORP" and "scorp" both give
        /// SCorp. A short name such as "US" or a letter yields None. A null argument throws
        /// NullReferenceException at ToLowerInvariant.
        /// </summary>
        public static PackageName Parse(string packageName)
        {
            switch (packageName.ToLowerInvariant())
            {
                case "individual":
                {
                    return Individual;
                }
                case "fiduciary":
                {
                    return Fiduciary;
                }
                case "scorp":
                {
                    return SCorp;
                }
                case "ccorp":
                {
                    return CCorp;
                }
                case "partnership":
                {
                    return Partnership;
                }
                case "misc":
                {
                    return Misc;
                }
                case "exemptorgr":
                {
                    return ExemptOrgR;
                }
                case "emplbenefitr":
                {
                    return EmplBenefitR;
                }
                case "puertoricoind":
                {
                    return PuertoRicoInd;
                }
                case "puertoricopartnership":
                {
                    return PuertoRicoPartnership;
                }
                case "puertoricocorp":
                {
                    return PuertoRicoCorp;
                }
                case "estatetax":
                {
                    return EstateTax;
                }
                case "gifttax":
                {
                    return GiftTax;
                }
                default:
                {
                    return None;
                }
            }
        }
    }
}
