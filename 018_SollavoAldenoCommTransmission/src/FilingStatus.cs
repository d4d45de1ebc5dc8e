/*
 * Defines the fixed set of tax filing statuses as shared singleton instances, each with a local
 * id, a name and an ALDENO name. The static constructor creates the instances and then builds
 * three lookups from them, keyed by id, by name and by ALDENO name. The Parse methods and the int
 * conversion read these lookups and fall back to Null, which is the same instance as Unknown.
 * Equality and hashing use Name alone, so any two instances with the same name compare equal.
 */
using Sollavo.Aldeno.Config.EfileEnumerations;
using Sollavo.Aldeno.TransmissionUtils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DataModelUtilities = Sollavo.Aldeno.Core.DataModel.DataModelUtilities;
using StringConverter = Sollavo.Aldeno.Config.EfileEnumerations.StringConverter;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// Return / Individual Taxpayer Information / FilingStatus
    /// </summary>
    [Guid("48EB23F0-290C-41d1-A401-29FEF905E1C3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class FilingStatus : BaseType
    {
        /// <summary>
        /// These three lookups are filled once in the static constructor and only read afterwards.
        /// </summary>
        private static IDictionary<int, FilingStatus> _lookupById;
        private static IDictionary<string, FilingStatus> _lookupByName;
        private static IDictionary<string, FilingStatus> _lookupByAldenoName;

        /// <summary>
        /// Invalid or Unknown Type
        /// </summary>
        public static readonly FilingStatus Unknown;

        /// <summary>
        /// Invalid or Unknown Type
        /// </summary>
        public static readonly FilingStatus Null;

        public static readonly FilingStatus Single;

        public static readonly FilingStatus MarriedFilingJointly;

        public static readonly FilingStatus MarriedFilingSeparately;

        public static readonly FilingStatus HeadOfHousehold;

        public static readonly FilingStatus QualifyingWidower;

        #region Contructors

        protected FilingStatus(int id, string name, string description, string aldenoName)
            : base(id, name, description, aldenoName)
        {
            _id = id;
            _name = name;
            _description = description;
            _aldenoName = aldenoName;
        } //constructor

        #endregion

        /// <summary>
        /// Static constructor initializes the singletons
        /// </summary>
        static FilingStatus()
        {
            Unknown = new FilingStatus(
                0,
                "Unknown",
                "Invalid or Unknown Type",
                "Unknown");

            // Null is an alias rather than a separate instance, so ParseId(99) returns Unknown,
            // and its Id is 0.
            Null = Unknown;

            Single = new FilingStatus(
                1,
                "Single",
                "",
                "Single");

            // The name and ALDENO name are "MarriedFilingJoint", not the field name, so
            // ParseName("MarriedFilingJointly") returns Null.
            MarriedFilingJointly = new FilingStatus(
                2,
                "MarriedFilingJoint",
                "",
                "MarriedFilingJoint");

            MarriedFilingSeparately = new FilingStatus(
                3,
                "MarriedFilingSeparately",
                "",
                "MarriedFilingSeparately");

            HeadOfHousehold = new FilingStatus(
                4,
                "HeadOfHousehold",
                "",
                "HeadOfHousehold");

            QualifyingWidower = new FilingStatus(
                5,
                "QualifyingWidower",
                "",
                "QualifyingWidower");

            // The lookups are built last, after every instance exists. Name keys use ordinal
            // comparison, so ParseName("single") does not match "Single" and returns Null.
            _lookupById = StaticFieldLookupGenerator.CreateLookup<int, FilingStatus>(p => p.Id);
            _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, FilingStatus>(p => p.Name,
                                                                                          StringComparer.Ordinal);
            _lookupByAldenoName = StaticFieldLookupGenerator.CreateLookup<string, FilingStatus>(p => p.AldenoName,
                                                                                          StringComparer.Ordinal);
        }

        /// <summary>
        /// Returns the dictionary that supports the FilingStatus lookup parseId method
        /// </summary>
        public static IDictionary<int, FilingStatus> LookupById
        {
            get { return _lookupById; }
        }

        /// <summary>
        /// Returns the FilingStatus for the specified int.  The value Null is returned for unknown values.
        /// </summary>
        public static FilingStatus ParseId(int idValue)
        {
            FilingStatus type;
            // Ids 0 to 5 each have an entry; any other value, such as -1 or 6, falls through to
            // Null.
            if (_lookupById.TryGetValue(idValue, out type))
                return type;

            return Null;
        }

        /// <summary>
        /// Returns the FilingStatus for the specified string or value Null for unknown values.
        /// </summary>
        public static FilingStatus ParseName(string name)
        {
            FilingStatus type;
            if (_lookupByName.TryGetValue(name, out type))
                return type;

            return Null;
        }

        /// <summary>
        /// Conversion from transmission to core model
        /// </summary>
        /// <param name="name">the name to parse</param>
        /// <returns>the FilingStatus</returns>
        public static FilingStatus ParseAldenoName(string name)
        {
            // The same exact, ordinal matching as ParseName, but against AldenoName; for every
            // instance here the two strings are identical.
            FilingStatus type;
            if (_lookupByAldenoName.TryGetValue(name, out type))
                return type;

            return Null;
        }

        public static implicit operator int(FilingStatus type)
        {
            // A null reference throws here because Id is read on it; Unknown converts to 0.
            return type.Id;
        } //operator int

        public static implicit operator FilingStatus(int id)
        {
            // Lets an int be assigned directly: FilingStatus s = 4 gives HeadOfHousehold, and 7
            // gives Null.
            return ParseId(id);
        } //operator FilingStatus

        /// <summary>
        /// Equality operator
        /// </summary>
        public static bool operator ==(FilingStatus x, FilingStatus y)
        {
            // The casts to object keep these null checks from calling this operator again, which
            // would recurse.
            if ((object)x == null && (object)y == null)
                return true;
            if ((object)x == null && (object)y != null)
                return false;
            if ((object)x != null && (object)y == null)
                return false;

            // Instances are compared by Name with ordinal string equality, not by reference or Id.
            return x.Name == y.Name;
        }

        /// <summary>
        /// Inequality operator
        /// </summary>
        public static bool operator !=(FilingStatus x, FilingStatus y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            // Any argument that is not a FilingStatus, including null, yields false.
            return obj is FilingStatus ? (this == (FilingStatus)obj) : false;
        }

        public override int GetHashCode()
        {
            // Hashes the name so that instances equal under == always share a hash code, which
            // keeps them consistent as dictionary keys.
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }
    } //class FilingStatus
}
