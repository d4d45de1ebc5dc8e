using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using Sollavo.Aldeno.TransmissionUtils;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// Type enumeration class for package types.
    /// See PackageType.xsd for valid Types
    /// </summary>
    [ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("149DE0C3-5D2E-4B1C-B561-B14793D6EB3F")]
	public class PackageType
    {
        #region Identifier Type Casting
        /// <summary>
        /// implicit cast to type int
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static implicit operator int(PackageType type)
        {
            // A null reference here throws NullReferenceException, so callers must pass an
            // instance; unmatched values should use Unknown.
            return type.Id;
        }

        /// <summary>
        /// implicit cast to type PackageType
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static implicit operator PackageType(int id)
        {
            // Unmatched ids become Unknown rather than null, so (PackageType)99 yields Unknown and
            // converts back to 0.
            return ParseId(id);
        }
        #endregion

        #region Constants
        /// <summary>
        /// Static instances of the various package types
        /// </summary>
		public static readonly PackageType Unknown = new PackageType(0, "Unknown", "Invalid or Unknown Type", PackageDataType.PackageType_TaxReturnData_Federal_1040);
		/// <summary>
		/// Null is the same instance as Unknown, so every failed parse returns one object with Id
		/// 0.
		/// </summary>
		public static readonly PackageType Null = Unknown;
		/// <summary>
		/// Ids, names and AldenoType values feed the lookups below, so a new type needs a fresh value
		/// for each key.
		/// </summary>
		public static readonly PackageType PT_940 = new PackageType(1, "940", "940", PackageDataType.PackageType_FormList_Extensions_940);
		public static readonly PackageType PT_941 = new PackageType(2, "941", "941", PackageDataType.PackageType_FormList_Extensions_941);
		public static readonly PackageType PT_944 = new PackageType(3, "944", "944", PackageDataType.PackageType_FormList_Extensions_944);
		public static readonly PackageType PT_94X_PIN = new PackageType(4, "94X_PIN", "94X_PIN", PackageDataType.PackageType_PINInformation_94X_PIN);
		public static readonly PackageType PT_990 = new PackageType(5, "990", "990", PackageDataType.PackageType_FormList_Extensions_990);
		public static readonly PackageType PT_1040 = new PackageType(6, "1040", "1040", PackageDataType.PackageType_TaxReturnData_Federal_1040);
		public static readonly PackageType PT_1041 = new PackageType(7, "1041", "1041", PackageDataType.PackageType_TaxReturnData_Federal_1041);
		public static readonly PackageType PT_1065 = new PackageType(8, "1065", "1065", PackageDataType.PackageType_TaxReturnData_Federal_1065);
		public static readonly PackageType PT_1099 = new PackageType(9, "1099", "1099", PackageDataType.PackageType_TaxReturnData_Federal_1099);
		public static readonly PackageType PT_1120S = new PackageType(10, "1120S", "1120S", PackageDataType.PackageType_TaxReturnData_Federal_1120S);
		public static readonly PackageType PT_1120C = new PackageType(11, "1120C", "1120C", PackageDataType.PackageType_TaxReturnData_Federal_1120C);
		public static readonly PackageType PT_5500 = new PackageType(12, "5500", "5500", PackageDataType.PackageType_TaxReturnData_Other_5500);
        #endregion
        #region Object Lookup By 
        /// <summary>
        /// Maintains dictionary of all instances of this class
        /// </summary>
        private static IDictionary<int, PackageType> _lookupById = StaticFieldLookupGenerator.CreateLookup<int, PackageType>(delegate(PackageType p) { return p.Id; });

        /// <summary>
        /// This exposes the shared id table itself, so every COM and managed caller sees the same
        /// map.
        /// </summary>
        public static IDictionary<int, PackageType> LookupById
        {
            // All three lookups are built from the static fields declared above, so they must stay
            // below those fields to see them initialised.
            get { return _lookupById; }
        }

        /// <summary>
        /// Maintains dictionary of all instances of this class
        /// </summary>
        private static IDictionary<string, PackageType> _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, PackageType>(delegate(PackageType p) { return p.Name; }, StringComparer.Ordinal);
        /// <summary>
        /// Name keys use ordinal comparison, so ParseName("1120s") does not find PT_1120S.
        /// </summary>
        private static IDictionary<PackageDataType, PackageType> _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<PackageDataType, PackageType>(delegate(PackageType p) { return p.AldenoType; });
        #endregion

        #region Data Members
        /// <summary>
        /// Numeric indentifier
        /// </summary>
        protected int _id;
        
        /// <summary>
        /// Textural identifier, normally used for UI.
        /// </summary>
        protected string _name;

        /// <summary>
        /// Description of the type, do not use for UI.  Suitable for debugging.
        /// </summary>
        protected string _description;

        /// <summary>
        /// This holds the web service value used when talking to the service; ParseAldenoType maps it
        /// back.
        /// </summary>
        protected PackageDataType _aldenoType;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates instance of Type establishing its members.
        /// </summary>
        /// <param name="id">numeric id value</param>
        /// <param name="name">Textural id value</param>
        /// <param name="description">Description of the type</param>
        /// <param name="aldenoType">representation of the type as a web service value</param>
        protected PackageType(int id, string name, string description, PackageDataType aldenoType)
        {
            // Instances are built only by the static fields above, and nothing here changes them
            // afterwards.
            _id = id;
            _name = name;
            _description = description;
            _aldenoType = aldenoType;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Numeric indentifier
        /// </summary>
        public int Id { get { return _id; } }
        /// <summary>
        /// Textural identifier, normally used for UI.
        /// </summary>
        public string Name { get { return _name; } }
        /// <summary>
        /// Description of the type, do not use for UI.  Suitable for debugging.
        /// </summary>
        public string Description { get { return _description; } }

        /// <summary>
        /// This is the key that ParseAldenoType looks up.
        /// </summary>
        public PackageDataType AldenoType { get { return _aldenoType; } }
        #endregion

        #region ParseMethods and Implicit Conversions
        /// <summary>
        /// indicates asked for type cannot be confirmed.
        /// </summary>
        /// <param name="idValue"></param>
        /// <returns></returns>
        public static PackageType ParseId(int idValue)
        {
            PackageType p;
            // Ids that are not defined return Unknown, so callers test against Unknown or Null,
            // never against null.
            if (_lookupById.TryGetValue(idValue, out p))
            {
                return p;
            }
            else
            {
                return Null;
            }
        }
        /// <summary>
        /// indicates asked for type cannot be confirmed.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static PackageType ParseName(string name)
        {
            PackageType p;
            // Matching is exact and case sensitive, so "Unknown" itself parses to the Unknown
            // instance.
            if (_lookupByName.TryGetValue(name, out p))
            {
                return p;
            }
            else
            {
                return Null;
            }
        }
        /// <summary>
        /// This maps a web service value back to its catalog entry and returns Unknown when no
        /// entry matches.
        /// </summary>
        public static PackageType ParseAldenoType(PackageDataType type)
        {
            PackageType p;
            if (_lookupByAldenoType.TryGetValue(type, out p))
            {
                return p;
            }
            else
            {
                return Null;
            }
        }
        #endregion
        #region Operators/Overrides

        /// <summary>
        /// Equality operator support
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(PackageType x, PackageType y)
        {
            // These casts to object keep the null checks from calling this operator again.
            if (((object)x == null) && ((object)y == null))
            {
                return true;
            }
            else if (((object)x == null) && ((object)y != null))
            {
                return false;
            }
            else if (((object)x != null) && ((object)y == null))
            {
                return false;
            }
            else
            {
                // Equality goes by Name only, so two instances with the same Name compare equal
                // even if their ids differ.
                return x.Name == y.Name;
            }
        }
        /// <summary>
        /// Not-equality operator support
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(PackageType x, PackageType y)
        {
            return !(x == y);
        }
        /// <summary>
        /// Equality override support
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(Object o)
        {
            // Anything that is not a PackageType, including null, is never equal.
            return (o is PackageType) && this == ((PackageType)o);
        }

        /// <summary>
        /// Hashcode override to support Equals function.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash comes from Name so it stays consistent with the Name-based equality above.
            return _name.GetHashCode();
        }
        /// <summary>
        /// ToString override support
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This returns Name, so string output matches what ParseName accepts.
            return Name;
        }
        #endregion
    }
}
