/*
 * Defines a closed set of filing jurisdictions as static readonly instances. Each instance pairs
 * an int id, a short code name, a readable description and a JurisdictionClassType value. After
 * all instances are created, the static constructor builds four lookups, and ParseId, ParseName,
 * ParseDescription and ParseAldenoType read them. Each Parse method returns Unknown, never null,
 * when its key is missing. Implicit int conversions go through Id and ParseId. Equality, hash
 * codes and ToString use only the code name, so two instances with the same Name behave as one
 * value.
 */
using System;
using System.Collections.Generic;
using FenteDor.Core;

using WebServiceComms;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
  /// <summary>
  /// The fixed Guid and AutoDual class interface expose the instance properties and methods to COM
  /// clients under a stable identity. Static members such as the Parse methods and the named
  /// instances are not on that interface.
  /// </summary>
  [Guid("3B524368-005A-4A50-BB8E-332F91197A0A")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public class JurisdictionType
  {

    #region Static Variable Declarations
    /// <summary>
    /// The four maps have no initializer. They are filled once in the static constructor, which
    /// runs after every static instance field below has been created.
    /// </summary>
    private static IDictionary<int, JurisdictionType> _lookupById;
    private static IDictionary<string, JurisdictionType> _lookupByName;
    private static IDictionary<string, JurisdictionType> _lookupByDescription;
    private static IDictionary<JurisdictionClassType, JurisdictionType> _lookupByAldenoType;
    #endregion

    #region Protected Fields
    /// <summary>
    /// Protected rather than private, so a subclass could read them; in the shown code they are
    /// written only by the constructor.
    /// </summary>
    protected int _id;
    protected string _name;
    protected string _description;
    protected JurisdictionClassType _aldenoType;
    #endregion

    #region Constructors

    /// <summary>
    /// Protected, so the set of values cannot grow from outside the class hierarchy; every instance
    /// here is built once, at type initialisation.
    /// </summary>
    protected JurisdictionType(int id, string name, string description, JurisdictionClassType aldenoType)
    {
      _id = id;
      _name = name;
      _description = description;
      _aldenoType = aldenoType;
    }

    #endregion

    #region Static Properties
    /// <summary>
    /// Id 0 is the value every failed lookup falls back to, so it should stay unused by any real
    /// jurisdiction.
    /// </summary>
    public static readonly JurisdictionType Unknown = new JurisdictionType(0, "Unknown", "Unknown", JurisdictionClassType.StateUnknown);
    /// <summary>
    /// An alias, not a separate instance: it must stay below Unknown, because static initializers
    /// run in textual order and Null would otherwise be captured as a null reference.
    /// </summary>
    public static readonly JurisdictionType Null = Unknown;
    /// <summary>
    /// Alaska carries JurisdictionClassType.StateUnknown, the same value as Unknown. The AldenoType
    /// lookup therefore has two instances for that key, and which one ParseAldenoType(StateUnknown)
    /// returns depends on how the generator handles duplicates.
    /// </summary>
    public static readonly JurisdictionType Alaska = new JurisdictionType(02, "AK", "Alaska", JurisdictionClassType.StateUnknown);
    /// <summary>
    /// Entries are listed in order of Name, not Id, so ids jump around, for example Alabama 1 after
    /// Alaska 2. Declaration order does not affect the id, name or description lookups.
    /// </summary>
    public static readonly JurisdictionType Alabama = new JurisdictionType(01, "AL", "Alabama", JurisdictionClassType.StateAlabama);
    public static readonly JurisdictionType Arkansas = new JurisdictionType(05, "AR", "Arkansas", JurisdictionClassType.StateArkansas);
    public static readonly JurisdictionType AmericaSamoa = new JurisdictionType(03, "AS", "America Samoa", JurisdictionClassType.StateAS);
    public static readonly JurisdictionType Arizona = new JurisdictionType(04, "AZ", "Arizona", JurisdictionClassType.StateArizona);
    /// <summary>
    /// Entries with ids 61 to 67 and 69 use single-letter names and corresponding StateB-style
    /// class values, and they sit among the two-letter codes by alphabetical position. No entry
    /// uses id 68.
    /// </summary>
    public static readonly JurisdictionType ThreeFundBank = new JurisdictionType(61, "B", "3Fund Bank", JurisdictionClassType.StateB);
    public static readonly JurisdictionType California = new JurisdictionType(06, "CA", "California", JurisdictionClassType.StateCalifornia);
    public static readonly JurisdictionType Colorado = new JurisdictionType(07, "CO", "Colorado", JurisdictionClassType.StateColorado);
    /// <summary>
    /// C# has no octal literals, so 08 and 09 here are the decimal ids eight and nine.
    /// </summary>
    public static readonly JurisdictionType Connecticut = new JurisdictionType(08, "CT", "Connecticut", JurisdictionClassType.StateConnecticut);
    public static readonly JurisdictionType DistrictOfColumbia = new JurisdictionType(10, "DC", "District of Columbia", JurisdictionClassType.StateDC);
    public static readonly JurisdictionType Delaware = new JurisdictionType(09, "DE", "Delaware", JurisdictionClassType.StateDelaware);
    public static readonly JurisdictionType ALDENO = new JurisdictionType(65, "EF", "ALDENO", JurisdictionClassType.StateEF);
    public static readonly JurisdictionType Florida = new JurisdictionType(12, "FL", "Florida", JurisdictionClassType.StateFlorida);
    public static readonly JurisdictionType FederatedStatesOfMicronesia = new JurisdictionType(11, "FM", "Federated States of Micronesia", JurisdictionClassType.StateFM);
    public static readonly JurisdictionType Georgia = new JurisdictionType(13, "GA", "Georgia", JurisdictionClassType.StateGeorgia);
    public static readonly JurisdictionType Guam = new JurisdictionType(14, "GU", "Guam", JurisdictionClassType.StateGU);
    public static readonly JurisdictionType Hawaii = new JurisdictionType(15, "HI", "Hawaii", JurisdictionClassType.StateHawaii);
    public static readonly JurisdictionType Iowa = new JurisdictionType(19, "IA", "Iowa", JurisdictionClassType.StateIowa);
    public static readonly JurisdictionType Idaho = new JurisdictionType(16, "ID", "Idaho", JurisdictionClassType.StateIdaho);
    public static readonly JurisdictionType Illinois = new JurisdictionType(17, "IL", "Illinois", JurisdictionClassType.StateIllinois);
    public static readonly JurisdictionType Indiana = new JurisdictionType(18, "IN", "Indiana", JurisdictionClassType.StateIndiana);
    public static readonly JurisdictionType RiverCityBank = new JurisdictionType(64, "K", "River City Bank", JurisdictionClassType.StateK);
    public static readonly JurisdictionType Kansas = new JurisdictionType(20, "KS", "Kansas", JurisdictionClassType.StateKansas);
    public static readonly JurisdictionType Kentucky = new JurisdictionType(21, "KY", "Kentucky", JurisdictionClassType.StateKentucky);
    public static readonly JurisdictionType RefundAdvantage = new JurisdictionType(69, "L", "Refund Advantage", JurisdictionClassType.StateL);
    public static readonly JurisdictionType Louisiana = new JurisdictionType(22, "LA", "Louisiana", JurisdictionClassType.StateLouisiana);
    public static readonly JurisdictionType Massachusetts = new JurisdictionType(26, "MA", "Massachusetts", JurisdictionClassType.StateMassachusetts);
    public static readonly JurisdictionType Maryland = new JurisdictionType(25, "MD", "Maryland", JurisdictionClassType.StateMaryland);
    public static readonly JurisdictionType Maine = new JurisdictionType(23, "ME", "Maine", JurisdictionClassType.StateMaine);
    public static readonly JurisdictionType MarshallIslands = new JurisdictionType(24, "MH", "Marshall Islands", JurisdictionClassType.StateMH);
    public static readonly JurisdictionType Michigan = new JurisdictionType(27, "MI", "Michigan", JurisdictionClassType.StateMichigan);
    public static readonly JurisdictionType Minnesota = new JurisdictionType(28, "MN", "Minnesota", JurisdictionClassType.StateMinnesota);
    public static readonly JurisdictionType Missouri = new JurisdictionType(30, "MO", "Missouri", JurisdictionClassType.StateMissouri);
    public static readonly JurisdictionType CommonwealthOfNorthernMarianas = new JurisdictionType(40, "MP", "Commonwealth of Northern Marianas", JurisdictionClassType.StateMP);
    public static readonly JurisdictionType Mississippi = new JurisdictionType(29, "MS", "Mississippi", JurisdictionClassType.StateMississippi);
    public static readonly JurisdictionType Montana = new JurisdictionType(31, "MT", "Montana", JurisdictionClassType.StateMontana);
    public static readonly JurisdictionType SBBTBank = new JurisdictionType(63, "N", "SBBT Bank", JurisdictionClassType.StateN);
    public static readonly JurisdictionType NorthCarolina = new JurisdictionType(38, "NC", "North Carolina", JurisdictionClassType.StateNorthCarolina);
    public static readonly JurisdictionType NorthDakota = new JurisdictionType(39, "ND", "North Dakota", JurisdictionClassType.StateNorthDakota);
    public static readonly JurisdictionType Nebraska = new JurisdictionType(32, "NE", "Nebraska", JurisdictionClassType.StateNebraska);
    public static readonly JurisdictionType NewHampshire = new JurisdictionType(34, "NH", "New Hampshire", JurisdictionClassType.StateNewHampshire);
    public static readonly JurisdictionType NewJersey = new JurisdictionType(35, "NJ", "New Jersey", JurisdictionClassType.StateNewJersey);
    public static readonly JurisdictionType NewMexico = new JurisdictionType(36, "NM", "New Mexico", JurisdictionClassType.StateNewMexico);
    public static readonly JurisdictionType Nevada = new JurisdictionType(33, "NV", "Nevada", JurisdictionClassType.StateNevada);
    /// <summary>
    /// The only three-letter Name besides Unknown. ParseName needs the exact string "NYC", since
    /// the name lookup is ordinal.
    /// </summary>
    public static readonly JurisdictionType NewYorkCity = new JurisdictionType(66, "NYC", "New York City", JurisdictionClassType.StateNYC);
    public static readonly JurisdictionType RepublicBank = new JurisdictionType(62, "O", "Republic Bank", JurisdictionClassType.StateO);
    public static readonly JurisdictionType Ohio = new JurisdictionType(41, "OH", "Ohio", JurisdictionClassType.StateOhio);
    public static readonly JurisdictionType Oklahoma = new JurisdictionType(42, "OK", "Oklahoma", JurisdictionClassType.StateOklahoma);
    public static readonly JurisdictionType Oregon = new JurisdictionType(43, "OR", "Oregon", JurisdictionClassType.StateOregon);
    public static readonly JurisdictionType Pennsylvania = new JurisdictionType(45, "PA", "Pennsylvania", JurisdictionClassType.StatePennsylvania);
    public static readonly JurisdictionType PuertoRico = new JurisdictionType(46, "PR", "Puerto Rico", JurisdictionClassType.StatePR);
    public static readonly JurisdictionType Palau = new JurisdictionType(44, "PW", "Palau", JurisdictionClassType.StatePW);
    public static readonly JurisdictionType Advent = new JurisdictionType(67, "Q", "Advent", JurisdictionClassType.StateQ);
    public static readonly JurisdictionType RhodeIsland = new JurisdictionType(47, "RI", "Rhode Island", JurisdictionClassType.StateRhodeIsland);
    public static readonly JurisdictionType SouthCarolina = new JurisdictionType(48, "SC", "South Carolina", JurisdictionClassType.StateSouthCarolina);
    public static readonly JurisdictionType SouthDakota = new JurisdictionType(49, "SD", "South Dakota", JurisdictionClassType.StateSouthDakota);
    public static readonly JurisdictionType Tennessee = new JurisdictionType(50, "TN", "Tennessee", JurisdictionClassType.StateTennessee);
    public static readonly JurisdictionType Texas = new JurisdictionType(51, "TX", "Texas", JurisdictionClassType.StateTexas);
    /// <summary>
    /// The Name and Description differ here, for example ParseName("US") and
    /// ParseDescription("Federal") both return this instance. ParseName("Federal") returns Unknown.
    /// </summary>
    public static readonly JurisdictionType Federal = new JurisdictionType(52, "US", "Federal", JurisdictionClassType.StateUS);
    public static readonly JurisdictionType Utah = new JurisdictionType(53, "UT", "Utah", JurisdictionClassType.StateUtah);
    public static readonly JurisdictionType Virginia = new JurisdictionType(56, "VA", "Virginia", JurisdictionClassType.StateVirginia);
    public static readonly JurisdictionType VirginIslands = new JurisdictionType(55, "VI", "Virgin Islands", JurisdictionClassType.StateVI);
    public static readonly JurisdictionType Vermont = new JurisdictionType(54, "VT", "Vermont", JurisdictionClassType.StateVermont);
    public static readonly JurisdictionType Washington = new JurisdictionType(57, "WA", "Washington", JurisdictionClassType.StateWashington);
    public static readonly JurisdictionType Wisconsin = new JurisdictionType(59, "WI", "Wisconsin", JurisdictionClassType.StateWisconsin);
    public static readonly JurisdictionType WestVirginia = new JurisdictionType(58, "WV", "West Virginia", JurisdictionClassType.StateWestVirginia);
    public static readonly JurisdictionType Wyoming = new JurisdictionType(60, "WY", "Wyoming", JurisdictionClassType.StateWyoming);
    /// <summary>
    /// Declared last even though its id is 37. That is harmless for the lookups, which are built
    /// only after every initializer above has run.
    /// </summary>
    public static readonly JurisdictionType NewYork = new JurisdictionType(37, "NY", "New York", JurisdictionClassType.StateNewYork);
    #endregion

    #region Static Constructor
    static JurisdictionType()
    {
      // Keys come from the Id, Name, Description and AldenoType of each static instance. Name and
      // Description keys use ordinal comparison, so they are case-sensitive: "ak" does not match
      // "AK".
      _lookupById = StaticFieldLookupGenerator.CreateLookup<int, JurisdictionType>(p => p.Id);
      _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, JurisdictionType>(p => p.Name, StringComparer.Ordinal);
      _lookupByDescription = StaticFieldLookupGenerator.CreateLookup<string, JurisdictionType>(p => p.Description, StringComparer.Ordinal);
      _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<JurisdictionClassType, JurisdictionType>(p => p.AldenoType);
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

    public JurisdictionClassType AldenoType
    {
      get { return _aldenoType; }
    }
    #endregion

    #region Lookup Properties
    /// <summary>
    /// Returns the map object itself, so callers can enumerate every id and instance pair without
    /// going through ParseId.
    /// </summary>
    public static IDictionary<int, JurisdictionType> LookupById
    {
      get { return _lookupById; }
    }
    #endregion

    #region Lookup Method
    /// <summary>
    /// Trace: ParseId(37) finds NewYork. ParseId(68) hits no entry because that id is unassigned,
    /// so it returns Null, which is Unknown with Id 0.
    /// </summary>
    public static JurisdictionType ParseId(int idValue)
    {
      JurisdictionType type;
      if (_lookupById.TryGetValue(idValue, out type))
        return type;

      return Null;
    }

    /// <summary>
    /// Matches the short code exactly, for example "CA" gives California but "ca" or "California"
    /// give Unknown.
    /// </summary>
    public static JurisdictionType ParseName(string name)
    {
      JurisdictionType type;
      if (_lookupByName.TryGetValue(name, out type))
        return type;

      return Null;
    }

    /// <summary>
    /// Matches the full display text, for example "District of Columbia" gives DistrictOfColumbia
    /// and "America Samoa" must be spelled exactly as declared.
    /// </summary>
    public static JurisdictionType ParseDescription(string description)
    {
      JurisdictionType type;
      if (_lookupByDescription.TryGetValue(description, out type))
        return type;

      return Null;
    }

    /// <summary>
    /// Any class value not attached to an instance returns Unknown, and StateUnknown itself has two
    /// candidates, as noted at Alaska.
    /// </summary>
    public static JurisdictionType ParseAldenoType(JurisdictionClassType type)
    {
      JurisdictionType xtype;
      if (_lookupByAldenoType.TryGetValue(type, out xtype))
        return xtype;

      return Null;
    }
    #endregion
    
    #region Operators
    /// <summary>
    /// Dereferences the argument, so a null reference throws NullReferenceException instead of
    /// yielding 0.
    /// </summary>
    public static implicit operator int(JurisdictionType type)
    {
      return type.Id;
    }

    /// <summary>
    /// Goes through ParseId, so an unassigned int never produces null. For example, 68 becomes
    /// Unknown, and converting that back to int gives 0, not 68.
    /// </summary>
    public static implicit operator JurisdictionType(int id)
    {
      return JurisdictionType.ParseId(id);
    }

    /// <summary>
    /// The reference casts to object avoid recursing into this operator while the null cases are
    /// settled. After that, instances compare by Name with ordinal string equality, so Null ==
    /// Unknown is true.
    /// </summary>
    public static bool operator ==(JurisdictionType x, JurisdictionType y)
    {

      if (((object)x == null) && ((object)y == null)) return true;
      if (((object)x == null) && ((object)y != null)) return false;
      if (((object)x != null) && ((object)y == null)) return false;

      return x.Name == y.Name;
    }

    public static bool operator !=(JurisdictionType x, JurisdictionType y)
    {
      return !(x == y);
    }
    #endregion

    #region Overridden Methods
    /// <summary>
    /// A null or non-JurisdictionType argument fails the type test and returns false before == is
    /// reached.
    /// </summary>
    public override bool Equals(object obj)
    {
      return (obj is JurisdictionType) && (this == (JurisdictionType)obj);
    }

    /// <summary>
    /// Hashing on _name matches the name-based equality, so equal instances hash alike in
    /// dictionaries and sets.
    /// </summary>
    public override int GetHashCode()
    {
      return _name.GetHashCode();
    }

    /// <summary>
    /// Returns the short code such as "TX", not the Description.
    /// </summary>
    public override string ToString()
    {
      return Name;
    }
    #endregion

  }

}
