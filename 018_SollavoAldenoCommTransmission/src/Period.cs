using Sollavo.Aldeno.Config.EfileEnumerations;
using Sollavo.Aldeno.TransmissionUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DataModelUtilities = Sollavo.Aldeno.Core.DataModel.DataModelUtilities;
using StringConverter = Sollavo.Aldeno.Config.EfileEnumerations.StringConverter;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// Modifier / Period
    /// </summary>
    [Guid("3ACCE1A9-E1AA-4c3c-BCCE-9C86608268CB")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class Period
    {
        #region Protected Members

        private static IDictionary<int, Period> _lookupById;
        private static IDictionary<string, Period> _lookupByName;
        private static IDictionary<byte, Period> _lookupByAldenoId;

        /// <summary>
        /// Local identity
        /// </summary>
        protected int _id;
        /// <summary>
        /// name
        /// </summary>
        protected string _name;
        /// <summary>
        /// description
        /// </summary>
        protected string _description;
        /// <summary>
        /// aldeno identity
        /// </summary>
        protected byte _aldenoId;
        #endregion //Protected

        /// <summary>
        /// Period
        /// </summary>
        public static readonly Period Unknown;

        /// <summary>
        /// Invalid or Unknown Type
        /// </summary>
        public static readonly Period Null;

        /// <summary>
        /// Annual
        /// </summary>
        public static readonly Period Annual;

        /// <summary>
        /// Q1
        /// </summary>
        public static readonly Period Quarter1;

        /// <summary>
        /// Q2
        /// </summary>
        public static readonly Period Quarter2;

        /// <summary>
        /// Q3
        /// </summary>
        public static readonly Period Quarter3;

        /// <summary>
        /// Q4
        /// </summary>
        public static readonly Period Quarter4;

        /// <summary>
        /// Not Used
        /// </summary>
        public static readonly Period NoPeriod;

        #region Constructors

        /// <summary>
        /// Protected: Must be used through defined static types.
        /// </summary>
        protected Period(int id, string name, string description, byte aldenoId)
        {
            _id = id;
            _name = name;
            _description = description;
            _aldenoId = aldenoId;
        }

        /// <summary>
        /// Unknown and NoPeriod both use AldenoId 255, so the AldenoId lookup has two entries sharing one
        /// key. ParseAldenoId(255) depends on how the generator handles that duplicate.
        /// </summary>
        static Period()
        {
            Unknown = new Period(
                0,
                "Unknown",
                "Invalid or Unknown Type",
                255);

            // Null is the same instance as Unknown, so unrecognised lookups return a value that
            // compares equal to Unknown.
            Null = Unknown;

            // Local ids start at 1 for Annual, while ALDENO ids start at 0. For example, Quarter3 is
            // id 4 but AldenoId 3.
            Annual = new Period(
                1,
                "Annual",
                "Annual",
                0);

            Quarter1 = new Period(
                2,
                "Quarter1",
                "Quarter1",
                1);

            Quarter2 = new Period(
                3,
                "Quarter2",
                "Quarter2",
                2);

            Quarter3 = new Period(
                4,
                "Quarter3",
                "Quarter3",
                3);

            Quarter4 = new Period(
                5,
                "Quarter4",
                "Quarter4",
                4);

            NoPeriod = new Period(
                6,
                "NoPeriod",
                "NoPeriod",
                255);

            _lookupById = StaticFieldLookupGenerator.CreateLookup<int, Period>(p => p.Id);
            _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, Period>(p => p.Name,
                                                                                    StringComparer.Ordinal);
            // The byte key uses default equality, so every AldenoId from 0 to 255 can be looked up
            // directly.
            _lookupByAldenoId = StaticFieldLookupGenerator.CreateLookup<byte, Period>(p => p.AldenoId);
        }
        #endregion //Contructors

        #region Public Properties
        /// <summary>
        /// ident type
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// descriptive name
        /// </summary>
        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// aldeno identity
        /// </summary>
        public byte AldenoId
        {
            get { return _aldenoId; }
        }
        #endregion

        /// <summary>
        /// Returns the dictionary that supports the Period lookup parseId method
        /// </summary>
        public static IDictionary<int, Period> LookupById
        {
            get { return _lookupById; }
        }

        /// <summary>
        /// Returns the Period for the specified int.  The value Null is returned for unknown values.
        /// </summary>
        public static Period ParseId(int idValue)
        {
            Period type;
            if (_lookupById.TryGetValue(idValue, out type))
                return type;

            return Null;
        }

        /// <summary>
        /// Returns the Period for the specified string or value Null for unknown values.
        /// </summary>
        public static Period ParseName(string name)
        {
            Period type;
            // Matching is ordinal and case-sensitive, and a null name throws inside TryGetValue.
            if (_lookupByName.TryGetValue(name, out type))
                return type;

            return Null;
        }

        /// <summary>
        /// Converts an ALDENO period number to a Period. For example, 2 gives Quarter2, and an id with
        /// no entry, such as 7, gives Null.
        /// </summary>
        public static Period ParseAldenoId(byte aldenoId)
        {
            Period type;
            if (_lookupByAldenoId.TryGetValue(aldenoId, out type))
                return type;

            return Null;
        }

        /// <summary>
        /// A null Period throws here because Id is read from it.
        /// </summary>
        public static implicit operator int(Period type)
        {
            return type.Id;
        } //implicit operator int

        public static implicit operator Period(int id)
        {
            return ParseId(id);
        } //implicit operator Period

        /// <summary>
        /// Equality operator
        /// </summary>
        public static bool operator ==(Period x, Period y)
        {
            if ((object)x == null && (object)y == null)
                return true;
            if ((object)x == null && (object)y != null)
                return false;
            if ((object)x != null && (object)y == null)
                return false;

            // Equality compares Name only. Unknown and NoPeriod share AldenoId 255 but have different
            // names, so they are not equal.
            return x.Name == y.Name;
        }

        /// <summary>
        /// Inequality operator
        /// </summary>
        public static bool operator !=(Period x, Period y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            return obj is Period ? (this == (Period)obj) : false;
        }

        public override int GetHashCode()
        {
            // The hash uses the same name field as equality, keeping hashing consistent with ==.
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }//class Period
}
