/*
 * Defines a closed set of filing-status values as shared static instances, each carrying an Id, a
 * Name, a description and an AldenoName. The static constructor creates the instances first and
 * then builds three lookups keyed by Id, Name and AldenoName. ParseId, ParseName and
 * ParseAldenoName query those lookups, each falling back to Null on a miss. Implicit conversions
 * to and from int go through Id and ParseId, and equality, hashing and ToString all work on Name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using PackageItemsTypes = Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using FenteDor.Core;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
    [Guid("48EB23F0-290C-41d1-A401-29FEF905E1C3")]
    [ClassInterface(ClassInterfaceType.AutoDual)] [ComVisible(true)]
    public class FilingStatus : BaseType
    {
        /// <summary>
        /// The lookups are assigned once in the static constructor and only read afterwards;
        /// LookupById hands the Id lookup itself to callers.
        /// </summary>
        private static IDictionary<int, FilingStatus> _lookupById;
        private static IDictionary<string, FilingStatus> _lookupByName;
        private static IDictionary<string, FilingStatus> _lookupByAldenoName;

        /*=================================
        * Single, hard-coded instances
        * =================================*/
        /// <summary>
        /// Single, hard-coded Unknown state (ID = 0)
        /// </summary>
        public static readonly FilingStatus Unknown;
        /// <summary>
        /// Single, hard-coded Null state (ID = 0)
        /// Same as Unknown.
        /// </summary>
        public static readonly FilingStatus Null;
        /// <summary>Single, hard-coded state for definition Single (ID = 1)</summary>
        public static readonly FilingStatus Single;
        /// <summary>Single, hard-coded state for definition MarriedFilingJointly (ID = 2)</summary>
        public static readonly FilingStatus MarriedFilingJointly;
        /// <summary>Single, hard-coded state for definition MarriedFilingSeparately (ID = 3)</summary>
        public static readonly FilingStatus MarriedFilingSeparately;
        /// <summary>Single, hard-coded state for definition HeadOfHousehold (ID = 4)</summary>
        public static readonly FilingStatus HeadOfHousehold;
        /// <summary>Single, hard-coded state for definition QualifyingWidower (ID = 5)</summary>
        public static readonly FilingStatus QualifyingWidower;

        /*=================================
        * Constructors
        * =================================*/
        protected FilingStatus(int id, string name, string description, string aldenoName) : base(id, name, description, aldenoName)
        {
            _id = id;
            _name = name;
            _description = description;
            _aldenoName = aldenoName;
        }

        static FilingStatus()
        {
            Unknown = new FilingStatus(0, "Unknown", "Invalid or Unknown Type", "Unknown");
            // Null is the same object as Unknown, not a second instance, so every failed parse
            // returns Unknown and compares equal to it.
            Null = Unknown;
            Single = new FilingStatus(1, "Single", "", "Single");
            // Name and AldenoName here are "MarriedFilingJoint", so
            // ParseName("MarriedFilingJoint") finds this instance while
            // ParseName("MarriedFilingJointly") returns Null.
            MarriedFilingJointly = new FilingStatus(2, "MarriedFilingJoint", "", "MarriedFilingJoint");
            MarriedFilingSeparately = new FilingStatus(3, "MarriedFilingSeparately", "", "MarriedFilingSeparately");
            HeadOfHousehold = new FilingStatus(4, "HeadOfHousehold", "", "HeadOfHousehold");
            QualifyingWidower = new FilingStatus(5, "QualifyingWidower", "", "QualifyingWidower");

            _lookupById = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(FilingStatus p) { return p.Id; });
            // Name and AldenoName keys compare ordinally, so matching is case-sensitive:
            // ParseName("single") returns Null, not Single.
            _lookupByName = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(FilingStatus p) { return p.Name; }, StringComparer.Ordinal);
            _lookupByAldenoName = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(FilingStatus p) { return p.AldenoName; }, StringComparer.Ordinal);
        }

        /*=================================
        * Properties
        * =================================*/
        public static IDictionary<int, FilingStatus> LookupById { get { return _lookupById; } }
        
        /*=================================
        * Static Methods
        * =================================*/
        public static FilingStatus ParseId(int idValue)
        {
            FilingStatus item;
            if (_lookupById.TryGetValue(idValue, out item))
                return item;
            // Unmatched ids fall back to Null; for example ParseId(2) gives MarriedFilingJointly
            // and ParseId(9) gives Unknown.
            return Null;
        }

        public static FilingStatus ParseName(string name)
        {
            FilingStatus item;
            if (_lookupByName.TryGetValue(name, out item))
                return item;
            return Null;
        }

        public static FilingStatus ParseAldenoName(string name)
        {
            FilingStatus item;
            if (_lookupByAldenoName.TryGetValue(name, out item))
                return item;
            return Null;
        }

        /// <summary>
        /// Reads Id from the argument, so the argument must not be null.
        /// </summary>
        public static implicit operator int(FilingStatus type)
        {
            return type.Id;
        }

        /// <summary>
        /// Any int converts without throwing; values outside 0 to 5 become Unknown, so FilingStatus
        /// s = 7 yields Null.
        /// </summary>
        public static implicit operator FilingStatus(int id)
        {
            return FilingStatus.ParseId(id);
        }

        /*=================================
        * Equality Conditions
        * =================================*/
        public static bool operator ==(FilingStatus x, FilingStatus y)
        {
            // Casting to object makes the null checks use reference comparison instead of
            // re-entering this operator.
            object xo = x, yo = y;
            if (xo == null && yo == null)
                return true;
            if (xo == null && yo != null)
                return false;
            if (xo != null && yo == null)
                return false;

            // Instances are equal when their Names match exactly, regardless of Id, so Null and
            // Unknown are equal and Equals follows the same rule.
            return x.Name == y.Name;
        }

        public static bool operator !=(FilingStatus x, FilingStatus y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            return (obj is FilingStatus && this == (FilingStatus)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the Name to stay consistent with the Name-based equality above.
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
