/*
 * Enum-like class of fixed tax packages, each with an id, a name, a short name, a one-character
 * char name and a classification. The predefined packages are public static fields, and the static
 * constructor indexes them by id and by each kind of name. Parse looks a package up in these
 * tables and returns None when nothing matches. Equality compares id, name and short name, and
 * hashing uses the id, so a separately built instance with the same values still equals the
 * predefined one.
 */
using System;
using System.Collections.Generic;
using FenteDor.Core;

namespace FenteDor.Taxes
{
    /// <summary>
    /// An enumeration for Package types.
    /// </summary>
    [Serializable()]
    public class Package
    {
        /// <summary>
        /// Selects which table Parse searches; Name and PackageName both go to the Name table.
        /// </summary>
        public enum NameLookupBy
        {
            Name,
            ShortName,
            CharName,
            PackageName,
        }

        /// <summary>
        /// Values fixed at construction; the public parameterless constructor leaves Id 0 and empty
        /// names, which match no predefined package.
        /// </summary>
        private string _name = string.Empty;
        private int _id;
        private string _shortName = string.Empty;
        private string _charName = string.Empty;
        private PackageClassification _classification;

        /// <summary>
        /// Lookup tables shared by every Parse call; the three string tables ignore case using
        /// ordinal comparison.
        /// </summary>
        static readonly IDictionary<int, Package> _lookupById;
        static readonly IDictionary<string, Package> _lookupByName;
        static readonly IDictionary<string, Package> _lookupByShortName;
        static readonly IDictionary<string, Package> _lookupByCharName;

        /// <summary>
        /// Static ctor. Builds the lookup tables once all Packages definitions are set.
        /// </summary>
        static Package()
        {
            // Static field initializers run before this body, so None and every named package
            // already exist when the tables are built from them.
            _lookupById = StaticFieldLookupGenerator.CreateLookup<int, Package>(delegate(Package p) { return p.Id; });
            _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, Package>(delegate(Package p) { return p.Name; }, StringComparer.OrdinalIgnoreCase);
            _lookupByShortName = StaticFieldLookupGenerator.CreateLookup<string, Package>(delegate(Package p) { return p.ShortName; }, StringComparer.OrdinalIgnoreCase);
            _lookupByCharName = StaticFieldLookupGenerator.CreateLookup<string, Package>(delegate(Package p) { return p.CharName; }, StringComparer.OrdinalIgnoreCase);
        }

        // dummy Packages required for resolution loop for TaxFilePropertiesResolver.TaxFilePropertiesResolverBuilder
        public static Package None = new Package("None", -1, string.Empty, "\0", PackageClassification.None);
        
        // the collection of taxManager packages
        public static Package
            Individual = new Package("Individual", 1, "US", "I", PackageClassification.Individual),
            Ccorp = new Package("CCorp", 2, "CC", "C", PackageClassification.Business),
            Scorp = new Package("SCorp", 3, "SS", "S", PackageClassification.Business),
            Partnership = new Package("Partnership", 4, "PP", "P", PackageClassification.Business),
            Fiduciary = new Package("Fiduciary", 5, "FF", "F", PackageClassification.Business),
            ClientOrganizer = new Package("ClientOrganizer", 6, "OO", "0", PackageClassification.Individual),
            EmployeeBenefit = new Package("EmployeeBenefit", 7, "BB", "B", PackageClassification.Business),
            EstateTax = new Package("EstateTax", 8, "EE", "E", PackageClassification.Individual),
            GiftTax = new Package("GiftTax", 9, "GG", "G", PackageClassification.Individual),
            ExemptOrganization = new Package("ExemptOrganization", 10, "XX", "X", PackageClassification.Business),
            Miscellaneous = new Package("Miscellaneous", 11, "MM", "M", PackageClassification.Other),
            PuertoRicoIndividual = new Package("PuertoRicoInd", 12, "PR", "U", PackageClassification.Individual),
            PuertoRicoPartnership = new Package("PuertoRicoPartnership", 13, "DD", "D", PackageClassification.Business),
            PuertoRicoCorporate = new Package("PuertoRicoCorporate", 14, "RR", "J", PackageClassification.Business);

        public string Name
        {
            get { return _name; }
        }

        public int Id
        {
            get { return _id; }
        }

        public string ShortName
        {
            get { return _shortName; }
        }

        public string CharName
        {
            get { return _charName; }
        }

        public PackageClassification Classification
        {
            get { return _classification; }
        }

        public Package() { }

        private Package(string name, int id, string shortName, string charName, PackageClassification classification)
        {
            _name = name;
            _id = id;
            _shortName = shortName;
            _charName = charName;
            _classification = classification;
        }

        /// <summary>
        /// Unknown ids fall back to None instead of throwing; for example Parse(2) gives Ccorp and
        /// Parse(99) gives None.
        /// </summary>
        public static Package Parse(int packageId)
        {
            Package value;
            if (_lookupById.TryGetValue(packageId, out value))
            {
                return value;
            }
            else { return None; }
        }

        /// <summary>
        /// Matching ignores case, so Parse("cc", NameLookupBy.ShortName) and Parse("c",
        /// NameLookupBy.CharName) both give Ccorp; an unknown name gives None, and only a null name
        /// throws.
        /// </summary>
        public static Package Parse(string packageName, NameLookupBy lookupKey)
        {
            if (packageName == null)
            {
                throw new ArgumentNullException("packageName");
            }

            Package value;
            switch (lookupKey)
            {
                case NameLookupBy.Name:
                case NameLookupBy.PackageName:
                    if (_lookupByName.TryGetValue(packageName, out value))
                    {
                        return value;
                    }
                    else { return None; }
                case NameLookupBy.ShortName:
                    if (_lookupByShortName.TryGetValue(packageName, out value))
                    {
                        return value;
                    }
                    else { return None; }
                case NameLookupBy.CharName:
                    if (_lookupByCharName.TryGetValue(packageName, out value))
                    {
                        return value;
                    }
                    else { return None; }
                // A lookupKey value outside the enum also gives None.
                default:
                    return None;
            }
        }

        /// <summary>
        /// Name and ShortName are compared ignoring case; CharName and Classification play no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            Package package = obj as Package;
            if (package == null)
            {
                return false;
            }

            if ((package.Id == Id)
                    && (String.Compare(package.Name, Name, StringComparison.OrdinalIgnoreCase) == 0)
                    && (String.Compare(package.ShortName, ShortName, StringComparison.OrdinalIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Equal packages always share an Id, so hashing on the id alone agrees with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _id;
        }
    }
}
