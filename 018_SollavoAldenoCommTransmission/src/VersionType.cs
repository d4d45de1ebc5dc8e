 /*
  * A fixed set of version kinds exposed to COM. The static constructor creates the instances, with
  * Unknown and Null sharing one object, and then builds three lookup tables keyed by Id, Name and
  * AldenoType. The Parse methods and the implicit int conversion resolve keys through these
  * tables. Any key not found gives back Null rather than a null reference. Equality and hashing go
  * by Name alone, so two instances with the same Name compare equal even if their ids differ.
  */
 using System;
 using System.Collections.Generic;
 using Sollavo.Aldeno.TransmissionUtils;
 using System.Runtime.InteropServices;
 using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("b184cbe0-1057-4ace-8807-38a2bc56b7b8")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]

	public class VersionType
	{
       #region Constructor

        /// <summary>
        /// The constructor is protected, so instances come only from the static constructor or from
        /// subclasses. The values are stored as given, without checks.
        /// </summary>
        protected VersionType(int id,
                              string name,
                              string description,
                              VersionDataType aldenoType)
        {
            _id = id;
            _name = name;
            _description = description;
            _aldenoType = aldenoType;
        }

        static VersionType()
        {
            // Unknown has id 0 and VersionDataType.Null. The next line makes Null the same
            // reference, so both fallbacks are one object.
            Unknown = new VersionType(0, "Unknown", "Invalid or Unknown Type", VersionDataType.Null);
            Null = Unknown;

            Form = new VersionType(1, "Form", "Tax From", VersionDataType.Form);
            // File shares VersionDataType.Null with Unknown, so in the AldenoType lookup one key
            // stands for both of them.
            File = new VersionType(2, "File", "File Version", VersionDataType.Null);
            EfileEngine = new VersionType(3, "EfileEngine", "Efile Engine Version", VersionDataType.EfileEngine);

            // The lookups are built last, so every instance above already exists when they are
            // created. Each key selector reads one property of a VersionType.
            _lookupById = StaticFieldLookupGenerator.CreateLookup<int, VersionType>(delegate(VersionType p) { return p.Id; });
            // Names are compared ordinally, which is case-sensitive. For example,
            // ParseName("form") finds no entry and returns Null, while ParseName("Form") returns
            // Form.
            _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, VersionType>(delegate(VersionType p) { return p.Name; }, StringComparer.Ordinal);
            _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<VersionDataType, VersionType>(delegate(VersionType p) { return p.AldenoType; });
        }
        #endregion

        #region Public Properties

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


        public VersionDataType AldenoType
        {
            get { return _aldenoType; }
        }

        /// <summary>
        /// Returns the id table built in the static constructor, the same instance that ParseId
        /// reads.
        /// </summary>
        public static IDictionary<int, VersionType> LookupById
        {
            get { return _lookupById; }
        }

        #endregion


        #region Helpers

        /// <summary>
        /// For example, ParseId(2) returns File, while ParseId(7) finds no entry and returns Null,
        /// which is the Unknown instance with Id 0.
        /// </summary>
        public static VersionType ParseId(int idValue)
        {
            VersionType type;
            if (_lookupById.TryGetValue(idValue, out type))
            {
                return type;
            }
            else
            {
                return Null;
            }
        }

        public static VersionType ParseName(string name)
        {
            VersionType type;
            if (_lookupByName.TryGetValue(name, out type))
            {
                return type;
            }
            else
            {
                return Null;
            }
        }

        /// <summary>
        /// A key that is not found returns Null, whose own AldenoType is VersionDataType.Null.
        /// </summary>
        public static VersionType ParseAldenoType(VersionDataType type)
        {
            VersionType verType;
            if (_lookupByAldenoType.TryGetValue(type, out verType))
            {
                return verType;
            }
            else
            {
                return Null;
            }
        }



        /// <summary>
        /// Reads Id directly, so converting a null reference throws NullReferenceException.
        /// </summary>
        public static implicit operator int(VersionType type)
        {
            return type.Id;
        }


        /// <summary>
        /// Goes through ParseId, so every int converts. An unknown value becomes Null and converts
        /// back as 0; for example, 9 becomes Null and then 0.
        /// </summary>
        public static implicit operator VersionType(int id)
        {
            return ParseId(id);
        }


        /// <summary>
        /// Two nulls are equal and a single null is not. Otherwise the match is by Name only, and
        /// string == compares ordinally, in line with the name lookup.
        /// </summary>
        public static bool operator ==(VersionType x, VersionType y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
                return true;
            if (ReferenceEquals(x, null) && !ReferenceEquals(y, null))
                return false;
            if (!ReferenceEquals(x, null) && ReferenceEquals(y, null))
                return false;


            return x.Name == y.Name;
        }

        public static bool operator !=(VersionType x, VersionType y)
        {
            return !(x == y);
        }


        /// <summary>
        /// Uses ==, so Equals agrees with the operator. An argument that is not a VersionType,
        /// including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is VersionType && this == (VersionType)obj;
        }

        /// <summary>
        /// Hashes Name to match the Name-based equality, so equal instances have the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }	
        #endregion

		#region Fields

        /// <summary>
        /// Each field is assigned once in the static constructor. Null aliases Unknown, so
        /// ReferenceEquals(Null, Unknown) is true.
        /// </summary>
        public static readonly VersionType Unknown;
        public static readonly VersionType Null;
        public static readonly VersionType Form;
        public static readonly VersionType File;
        public static readonly VersionType EfileEngine;

        protected int _id;
        protected string _name;
        protected string _description;
        protected VersionDataType _aldenoType;
        /// <summary>
        /// Filled once by the static constructor and read afterwards by the Parse methods.
        /// </summary>
        private static IDictionary<int, VersionType> _lookupById;
        private static IDictionary<string, VersionType> _lookupByName;
        private static IDictionary<VersionDataType, VersionType> _lookupByAldenoType;   
		#endregion        
	}
}
