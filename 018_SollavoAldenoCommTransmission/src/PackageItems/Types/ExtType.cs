using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using Sollavo.Aldeno.TransmissionUtils;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission.PackageItems.Types
{
    /// <summary>
    /// Type enumeration class for extension types.
    /// </summary>
    [ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("C0516BFB-B076-4843-B708-56512F514985")]
	public class ExtType
    {
        #region Identifier Type Casting
        /// <summary>
        /// implicit cast to type int
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static implicit operator int(ExtType type)
        {
            // A null reference here throws NullReferenceException; use Unknown instead.
            return type.Id;
        }

        /// <summary>
        /// implicit cast to type ExtType
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static implicit operator ExtType(int id)
        {
            // Unmatched ids become Unknown, so (ExtType)7 converts back to 0.
            return ParseId(id);
        }
        #endregion

        #region Constants
        /// <summary>
        /// Static instances of the various extension types
        /// </summary>
		public static readonly ExtType Unknown = new ExtType(0, "Unknown", "Invalid or Unknown Type", ExtensionType.ExtensionType_NONE);
		/// <summary>
		/// Null is the same object as Unknown.
		/// </summary>
		public static readonly ExtType Null = Unknown;
		/// <summary>
		/// Names here are the digit strings "1" to "3", so ParseName("1") returns Federal while
		/// ParseName("Federal") returns Unknown.
		/// </summary>
		public static readonly ExtType Federal = new ExtType(1, "1", "1", ExtensionType.ExtensionType_Federal);
		public static readonly ExtType Business = new ExtType(2, "2", "2", ExtensionType.ExtensionType_Business);
		public static readonly ExtType Other = new ExtType(3, "3", "3", ExtensionType.ExtensionType_Other);
        #endregion
        #region Object Lookup By 
        /// <summary>
        /// Maintains dictionary of all instances of this class
        /// </summary>
        private static IDictionary<int, ExtType> _lookupById = StaticFieldLookupGenerator.CreateLookup<int, ExtType>(delegate(ExtType p) { return p.Id; });

        /// <summary>
        /// All callers share this single id table.
        /// </summary>
        public static IDictionary<int, ExtType> LookupById
        {
            get { return _lookupById; }
        }

        /// <summary>
        /// Maintains dictionary of all instances of this class
        /// </summary>
        private static IDictionary<string, ExtType> _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, ExtType>(delegate(ExtType p) { return p.Name; }, StringComparer.Ordinal);
        /// <summary>
        /// These lookups depend on the instances above, so they must stay declared after them.
        /// </summary>
        private static IDictionary<ExtensionType, ExtType> _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<ExtensionType, ExtType>(delegate(ExtType p) { return p.AldenoType; });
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
        /// This holds the service-side extension value that ParseAldenoType maps back from.
        /// </summary>
        protected ExtensionType _aldenoType;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates instance of Type establishing its members.
        /// </summary>
        /// <param name="id">numeric id value</param>
        /// <param name="name">Textural id value</param>
        /// <param name="description">Description of the type</param>
        /// <param name="aldenoType">representation of the type as a web service value</param>
        protected ExtType(int id, string name, string description, ExtensionType aldenoType)
        {
            // Instances are built only by the static fields above.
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
        public ExtensionType AldenoType { get { return _aldenoType; } }
        #endregion

        #region ParseMethods and Implicit Conversions
        /// <summary>
        /// indicates asked for type cannot be confirmed.
        /// </summary>
        /// <param name="idValue"></param>
        /// <returns></returns>
        public static ExtType ParseId(int idValue)
        {
            ExtType p;
            // Undefined ids give Unknown instead of null.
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
        public static ExtType ParseName(string name)
        {
            ExtType p;
            // Matching is ordinal, against the digit-string names.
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
        /// This maps a service value back to its catalog entry, or to Unknown when none matches.
        /// </summary>
        public static ExtType ParseAldenoType(ExtensionType type)
        {
            ExtType p;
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
        public static bool operator ==(ExtType x, ExtType y)
        {
           // The casts to object keep these null tests from calling this operator again.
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
                // Equality goes by Name only.
                return x.Name == y.Name;
            }
        }
        /// <summary>
        /// Not-equality operator support
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(ExtType x, ExtType y)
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
            // Objects of any other type, and null, are never equal.
            return (o is ExtType) && this == ((ExtType)o);
        }

        /// <summary>
        /// Hashcode override to support Equals function.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is based on Name to stay consistent with Equals.
            return _name.GetHashCode();
        }
        /// <summary>
        /// ToString override support
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The result round-trips through ParseName.
            return Name;
        }
        #endregion
    }
}
