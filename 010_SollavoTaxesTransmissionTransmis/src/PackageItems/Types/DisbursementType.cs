/*
 * Defines a closed set of disbursement kinds as static readonly instances, each holding an id, a
 * code name, a description and a DisbursementClassType. The static constructor builds three
 * lookups from these instances, keyed by id, by name and by class type. The Parse methods read
 * those lookups and fall back to Unknown when a key is absent. Implicit conversions move between
 * an instance and its int id, and equality, hashing and ToString all work from Name.
 */
using System;
using System.Collections.Generic;
using FenteDor.Core;

using WebServiceComms;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{

  /// <summary>
  /// The fixed Guid and AutoDual class interface give COM clients a stable identity for this class,
  /// so changing the Guid changes what those clients bind to; static members are not part of that
  /// interface.
  /// </summary>
  [Guid("ADD13E0E-C8A6-43fd-B762-96D11272FB43")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public class DisbursementType
  {

    #region Static Variable Declarations
    /// <summary>
    /// These three maps are assigned only in the static constructor. That body runs after every
    /// static field initializer below, so the instances already exist when the maps are built.
    /// </summary>
    private static IDictionary<int, DisbursementType> _lookupById;
    private static IDictionary<string, DisbursementType> _lookupByName;
    private static IDictionary<DisbursementClassType, DisbursementType> _lookupByAldenoType;
    #endregion

    #region Protected Fields
    protected int _id;
    protected string _name;
    protected string _description;
    protected DisbursementClassType _aldenoType;
    #endregion

    #region Constructors

    /// <summary>
    /// Protected, so new values can only come from this class or a subclass; the shown code assigns
    /// the fields only here.
    /// </summary>
    protected DisbursementType(int id, string name, string description, DisbursementClassType aldenoType)
    {
      _id = id;
      _name = name;
      _description = description;
      _aldenoType = aldenoType;
    }

    #endregion

    #region Static Properties
    public static readonly DisbursementType Unknown = new DisbursementType(00, "Unknown", "Invalid or Unknown Type", DisbursementClassType.DisbursementClassUnknown);
    /// <summary>
    /// Null is initialised from Unknown and so must stay below it in the file. Static initializers
    /// run in textual order, and a Null declared above Unknown would hold a null reference.
    /// </summary>
    public static readonly DisbursementType Null = Unknown;
    public static readonly DisbursementType DirectDeposit = new DisbursementType(01, "DirectDeposit", "Direct Deposit", DisbursementClassType.DisbursementClassPaper);
    public static readonly DisbursementType IRSCheck = new DisbursementType(02, "IRSCheck", "IRS Check", DisbursementClassType.DisbursementClassCheck);
    public static readonly DisbursementType ACHDebit = new DisbursementType(03, "ACHDebit", "ACH Debit", DisbursementClassType.DisbursementClassACH);
    public static readonly DisbursementType BalanceDue = new DisbursementType(04, "BalanceDue", "Balance Due", DisbursementClassType.DisbursementClassBalance);
    public static readonly DisbursementType BankProduct = new DisbursementType(05, "BankProduct", "Bank Product", DisbursementClassType.DisbursementClassProduct);
    /// <summary>
    /// None and Unknown both carry DisbursementClassUnknown, so the AldenoType lookup has two
    /// candidates for that key, and which one ParseAldenoType returns depends on how the lookup
    /// generator handles the duplicate.
    /// </summary>
    public static readonly DisbursementType None = new DisbursementType(06, "None", "None", DisbursementClassType.DisbursementClassUnknown);
    #endregion

    #region Static Constructor
    static DisbursementType()
    {
      _lookupById = StaticFieldLookupGenerator.CreateLookup<int, DisbursementType>(p => p.Id);
      _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, DisbursementType>(p => p.Name, StringComparer.Ordinal);
      _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<DisbursementClassType, DisbursementType>(p => p.AldenoType);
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

    public DisbursementClassType AldenoType
    {
      get { return _aldenoType; }
    }

    #endregion

    #region Lookup Properties
    public static IDictionary<int, DisbursementType> LookupById
    {
      get { return _lookupById; }
    }
    #endregion

    #region Lookup Method
    /// <summary>
    /// Unmatched ids give Unknown rather than null, for example ParseId(9) returns Unknown, whose
    /// Id is 0.
    /// </summary>
    public static DisbursementType ParseId(int idValue)
    {
      DisbursementType type;
      if (_lookupById.TryGetValue(idValue, out type))
        return type;

      return Null;
    }

    public static DisbursementType ParseName(string name)
    {
      DisbursementType type;
      if (_lookupByName.TryGetValue(name, out type))
        return type;

      return Null;
    }

    public static DisbursementType ParseAldenoType(DisbursementClassType type)
    {
      DisbursementType xtype;
      if (_lookupByAldenoType.TryGetValue(type, out xtype))
        return xtype;

      return Null;
    }
    #endregion

    #region Operators
    /// <summary>
    /// Reads Id directly, so converting a null reference throws NullReferenceException. Because the
    /// reverse conversion maps unknown ids to Unknown, 9 converted to this type and back yields 0.
    /// </summary>
    public static implicit operator int(DisbursementType type)
    {
      return type.Id;
    }

    public static implicit operator DisbursementType(int id)
    {
      return DisbursementType.ParseId(id);
    }

    public static bool operator ==(DisbursementType x, DisbursementType y)
    {

      if (((object)x == null) && ((object)y == null)) return true;
      if (((object)x == null) && ((object)y != null)) return false;
      if (((object)x != null) && ((object)y == null)) return false;

      // Two distinct instances compare equal whenever their names match, using ordinal string
      // equality; Null and Unknown are the same object and so are always equal.
      return x.Name == y.Name;
    }

    public static bool operator !=(DisbursementType x, DisbursementType y)
    {
      return !(x == y);
    }
    #endregion

    #region Overridden Methods
    public override bool Equals(object obj)
    {
      return (obj is DisbursementType) && (this == (DisbursementType)obj);
    }

    public override int GetHashCode()
    {
      // Hashing by name keeps GetHashCode consistent with the name-based == and Equals.
      return _name.GetHashCode();
    }

    public override string ToString()
    {
      return Name;
    }
    #endregion

  }

}
