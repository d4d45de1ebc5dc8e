/*
 * Defines a closed set of return package kinds as static readonly instances, each holding an int
 * id, a form-style name, a description and a PackageDataType value. The static constructor builds
 * lookups by id, by ordinal name and by data type. The Parse methods read those lookups and fall
 * back to Unknown for any missing key. Implicit int conversions use Id and ParseId, and equality,
 * hashing and ToString go by Name.
 */
using System;
using System.Collections.Generic;
using FenteDor.Core;

using WebServiceComms;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
  /// <summary>
  /// The Guid and AutoDual attributes give COM clients a fixed identity and an instance-member
  /// interface; the static instances and Parse methods are not on it.
  /// </summary>
  [Guid("149DE0C3-5D2E-4B1C-B561-B14793D6EB3F")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public class PackageType
  {

    #region Static Variable Declarations
    private static IDictionary<int, PackageType> _lookupById;
    private static IDictionary<string, PackageType> _lookupByName;
    private static IDictionary<PackageDataType, PackageType> _lookupByAldenoType;
    #endregion

    #region Protected Fields
    protected int _id;
    protected string _name;
    protected string _description;
    protected PackageDataType _aldenoType;
    #endregion

    #region Constructors

    protected PackageType(int id, string name, string description, PackageDataType aldenoType)
    {
      _id = id;
      _name = name;
      _description = description;
      _aldenoType = aldenoType;
    }

    #endregion

    #region Static Properties
    /// <summary>
    /// Unknown carries PackageDataType.PDT_1040, the same value as PT_1040.
    /// ParseAldenoType(PDT_1040) therefore depends on which duplicate the lookup generator keeps.
    /// Unknown must also stay above Null, whose initializer copies it in textual order.
    /// </summary>
    public static readonly PackageType Unknown = new PackageType(00, "Unknown", "Invalid or Unknown Type", PackageDataType.PDT_1040);
    public static readonly PackageType Null = Unknown;
    /// <summary>
    /// Names are numeric strings but unrelated to Id. For example, ParseName("1040") returns
    /// PT_1040, while ParseId(1040) returns Unknown because PT_1040's id is 6.
    /// </summary>
    public static readonly PackageType PT_940 = new PackageType(01, "940", "940", PackageDataType.PDT_940);
    public static readonly PackageType PT_941 = new PackageType(02, "941", "941", PackageDataType.PDT_941);
    public static readonly PackageType PT_944 = new PackageType(03, "944", "944", PackageDataType.PDT_944);
    public static readonly PackageType PT_94X_PIN = new PackageType(04, "94X_PIN", "94X_PIN", PackageDataType.PDT_94X);
    public static readonly PackageType PT_990 = new PackageType(05, "990", "990", PackageDataType.PDT_990);
    public static readonly PackageType PT_1040 = new PackageType(06, "1040", "1040", PackageDataType.PDT_1040);
    public static readonly PackageType PT_1041 = new PackageType(07, "1041", "1041", PackageDataType.PDT_1041);
    public static readonly PackageType PT_1065 = new PackageType(08, "1065", "1065", PackageDataType.PDT_1065);
    public static readonly PackageType PT_1099 = new PackageType(09, "1099", "1099", PackageDataType.PDT_1099);
    public static readonly PackageType PT_1120S = new PackageType(10, "1120S", "1120S", PackageDataType.PDT_1120S);
    /// <summary>
    /// The name ends in C but the data type is PDT_1120X, so
    /// ParseAldenoType(PackageDataType.PDT_1120X) is the way to reach this entry by data type.
    /// </summary>
    public static readonly PackageType PT_1120C = new PackageType(11, "1120C", "1120C", PackageDataType.PDT_1120X);
    public static readonly PackageType PT_5500 = new PackageType(12, "5500", "5500", PackageDataType.PDT_5500);
    public static readonly PackageType PT_Other = new PackageType(13, "Other", "Other", PackageDataType.PDT_Other);
    /// <summary>
    /// Ids 14 and 15 are declared after 13, which keeps ids 0 to 15 contiguous. Their place in the
    /// file does not affect the lookups.
    /// </summary>
    public static readonly PackageType PT_943 = new PackageType(14, "943", "943", PackageDataType.PDT_943);
    public static readonly PackageType PT_945 = new PackageType(15, "945", "945", PackageDataType.PDT_945);
    #endregion

    #region Static Constructor
    static PackageType()
    {
      _lookupById = StaticFieldLookupGenerator.CreateLookup<int, PackageType>(p => p.Id);
      _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, PackageType>(p => p.Name, StringComparer.Ordinal);
      _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<PackageDataType, PackageType>(p => p.AldenoType);
    }

    #endregion

    #region Properties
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

    public PackageDataType AldenoType
    {
      get { return _aldenoType; }
    }
    #endregion

    #region Lookup Properties
    public static IDictionary<int, PackageType> LookupById
    {
      get { return _lookupById; }
    }
    #endregion

    #region Lookup Method
    /// <summary>
    /// Only ids 0 to 15 are assigned, so ParseId(16) or ParseId(-1) returns Null, which is Unknown
    /// with Id 0.
    /// </summary>
    public static PackageType ParseId(int idValue)
    {
      PackageType type;
      if (_lookupById.TryGetValue(idValue, out type))
        return type;

      return Null;
    }

    public static PackageType ParseName(string name)
    {
      PackageType type;
      if (_lookupByName.TryGetValue(name, out type))
        return type;

      return Null;
    }

    public static PackageType ParseAldenoType(PackageDataType type)
    {
      PackageType xtype;
      if (_lookupByAldenoType.TryGetValue(type, out xtype))
        return xtype;

      return Null;
    }
    #endregion

    #region Operators
    public static implicit operator int(PackageType type)
    {
      return type.Id;
    }

    /// <summary>
    /// For example, the int 6 converts to PT_1040. An unassigned int converts to Unknown rather
    /// than null, so converting it back to int gives 0.
    /// </summary>
    public static implicit operator PackageType(int id)
    {
      return PackageType.ParseId(id);
    }

    /// <summary>
    /// Null-safe through the object casts. Otherwise two instances are equal exactly when their
    /// names match ordinally, which keeps == consistent with Equals and the name-based GetHashCode.
    /// </summary>
    public static bool operator ==(PackageType x, PackageType y)
    {

      if (((object)x == null) && ((object)y == null)) return true;
      if (((object)x == null) && ((object)y != null)) return false;
      if (((object)x != null) && ((object)y == null)) return false;

      return x.Name == y.Name;
    }

    public static bool operator !=(PackageType x, PackageType y)
    {
      return !(x == y);
    }
    #endregion

    #region Overridden Methods
    public override bool Equals(object obj)
    {
      return (obj is PackageType) && (this == (PackageType)obj);
    }

    public override int GetHashCode()
    {
      return _name.GetHashCode();
    }

    public override string ToString()
    {
      return Name;
    }
    #endregion
  }
}
