using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using PackageItemsTypes = Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using FenteDor.Core;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
    /// <summary>
    /// Fixed set of filing periods; each instance pairs an internal Id with a byte AldenoId used on
    /// the service side.
    /// </summary>
    [Guid("3ACCE1A9-E1AA-4c3c-BCCE-9C86608268CB")]
    [ClassInterface(ClassInterfaceType.AutoDual)][ComVisible(true)]
	public class Period
	{
        private static IDictionary<int, Period> _lookupById;
        private static IDictionary<string, Period> _lookupByName;
        private static IDictionary<byte, Period> _lookupByAldenoId;

        /* Private Fields
        * =================================*/
        protected int _id;
        protected string _name;
        protected string _description;
        protected byte _aldenoId;

        /*=================================
        * Single, hard-coded instances
        * =================================*/
        /// <summary>
        /// Single, hard-coded Unknown state (ID = 0)
        /// </summary>
        public static readonly Period Unknown;
        /// <summary>
        /// Single, hard-coded Null state (ID = 0)
        /// Same as Unknown.
        /// </summary>
        public static readonly Period Null;
        /// <summary>Single, hard-coded state for definition Annual (ID = 1)</summary>
        public static readonly Period Annual;
        /// <summary>Single, hard-coded state for definition Q1 (ID = 2)</summary>
        public static readonly Period Quarter1;
        /// <summary>Single, hard-coded state for definition Q2 (ID = 3)</summary>
        public static readonly Period Quarter2;
        /// <summary>Single, hard-coded state for definition Q3 (ID = 4)</summary>
        public static readonly Period Quarter3;
        /// <summary>Single, hard-coded state for definition Q4 (ID = 5)</summary>
        public static readonly Period Quarter4;
        /// <summary>Single, hard-coded state for definition NoPeriod (ID = 6)</summary>
        public static readonly Period NoPeriod;

        /*=================================
        * Constructors
        * =================================*/
        protected Period(int id, string name, string description, byte aldenoId)
        {
            _id = id;
            _name = name;
            _description = description;
            _aldenoId = aldenoId;
        }

        /// <summary>
        /// Static initializer to initialize all unique instances 
        /// and the lookups that completely define this type.
        /// </summary>
        static Period()
        {
            // Unknown and NoPeriod both use AldenoId 255, so the AldenoId lookup holds two entries for
            // one key; which one ParseAldenoId(255) returns depends on the lookup generator.
            Unknown = new Period(0, "Unknown", "Invalid or Unknown Type", 255);
            Null = Unknown;
            // AldenoId is zero-based and offset from Id: Annual is Id 1 but AldenoId 0, and Quarter1 is
            // Id 2 but AldenoId 1.
            Annual = new Period(1, "Annual", "Annual", 0);
            Quarter1 = new Period(2, "Quarter1", "Quarter1", 1);
            Quarter2 = new Period(3, "Quarter2", "Quarter2", 2);
            Quarter3 = new Period(4, "Quarter3", "Quarter3", 3);
            Quarter4 = new Period(5, "Quarter4", "Quarter4", 4);
            NoPeriod = new Period(6, "NoPeriod", "NoPeriod", 255);

            // Built after every instance is assigned so each static field is included in the
            // lookups.
            _lookupById = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(Period p) { return p.Id; });
            _lookupByName = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(Period p) { return p.Name; }, StringComparer.Ordinal);
            _lookupByAldenoId = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(Period p) { return p.AldenoId; });
        }

        /*=================================
        * Properties
        * =================================*/
        public int Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public byte AldenoId
        {
            get { return _aldenoId; }
        }

        public static IDictionary<int, Period> LookupById { get { return _lookupById; } }

        /*=================================
        * Static Methods
        * =================================*/
        public static Period ParseId(int idValue)
        {
            Period item;
            if (_lookupById.TryGetValue(idValue, out item))
                return item;
            return Null;
        }

        /// <summary>
        /// Ordinal, case-sensitive match; an unknown name returns Null.
        /// </summary>
        public static Period ParseName(string name)
        {
            Period item;
            if (_lookupByName.TryGetValue(name, out item))
                return item;
            return Null;
        }

        public static Period ParseAldenoId(byte aldenoId)
        {
            Period item;
            if (_lookupByAldenoId.TryGetValue(aldenoId, out item))
                return item;
            return Null;
        }

        /// <summary>
        /// Throws on a null reference because Id is read directly.
        /// </summary>
        public static implicit operator int(Period type)
        {
            return type.Id;
        }

        /// <summary>
        /// Unmatched ids, such as 7, become Null instead of throwing.
        /// </summary>
        public static implicit operator Period(int id)
        {
            return Period.ParseId(id);
        }

        /*=================================
        * Equality Conditions
        * =================================*/
        public static bool operator ==(Period x, Period y)
        {
            object xo = x, yo = y;
            if (xo == null && yo == null)
                return true;
            if (xo == null && yo != null)
                return false;
            if (xo != null && yo == null)
                return false;

            // Compares by Name so equality stays consistent with the name-based hash code.
            return x.Name == y.Name;
        }

        public static bool operator !=(Period x, Period y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            return (obj is Period && this == (Period)obj);
        }

        public override int GetHashCode()
        {
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
