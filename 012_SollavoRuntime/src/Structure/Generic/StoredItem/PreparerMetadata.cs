/*
 * Holds the metadata keys that describe a preparer record. Each key has a string name constant and
 * a static MetadataKey built from that name, flagged to persist. Most keys carry string values,
 * the flag-like keys carry bool, the two DCN counters carry int, and PreparerId carries Guid. Code
 * can read or write preparer metadata through these shared key instances, or through the constants
 * wherever a compile-time name is needed.
 */
using Sollavo.Core.Metadata;


namespace Sollavo.Runtime.Structure.Generic.StoredItem
{
  /// <summary>
  /// The class has only const and static members, but with no private constructor it can still be
  /// instantiated.
  /// </summary>
  public sealed class PreparerMetadata
  {
    /// <summary>
    /// Const strings are copied into every assembly that uses them at compile time. Changing a
    /// value here therefore requires rebuilding those callers, or they will keep looking up the old
    /// name.
    /// </summary>
    public const string PreparerEINName = "PreparerEIN";
    public const string PreparerIsSelfEmployedName = "PreparerIsSelfEmployed";
    public const string PreparerSSNName = "PreparerSSN";
    public const string PreparerPTINName = "PreparerPTIN";
    public const string PreparerShouldPrintSignatureName = "PreparerShouldPrintSignature";
    public const string PreparerFirmNameName = "PreparerFirmName";
    public const string PreparerStreetAddressName = "PreparerStreetAddress";
    public const string PreparerCityName = "PreparerCity";
    public const string PreparerStateName = "PreparerState";
    public const string PreparerZipName = "PreparerZip";
    public const string PreparerEmailAddressName = "PreparerEmailAddress";
    public const string PreparerPhoneNumberName = "PreparerPhoneNumber";
    public const string PreparerFaxNumberName = "PreparerFaxNumber";
    public const string PreparerIsEROName = "PreparerIsERO";
    public const string PreparerDisplayNameName = "PreparerDisplayName";
    public const string PreparerFirstNameName = "PreparerFirstName";
    public const string PreparerLastNameName = "PreparerLastName";
    public const string PreparerCentralizedAuthorizationFileName = "PreparerCentralizedAuthorizationFile";
    public const string PreparerIsForeignPreparerName = "PreparerIsForeignPreparer";
    public const string PreparerForeignCountryName = "PreparerForeignCountry";
    public const string PreparerEFINName = "PreparerEFIN";
    public const string PreparerEROPinName = "PreparerEROPin";
    public const string PreparerSSPinName = "PreparerSSPin";
    public const string PreparerDCNCounterName = "PreparerDCNCounter";
    public const string PreparerDCNMaxName = "PreparerDCNMax";
    public const string PreparerNyTPRINName = "PreparerNyTPRIN";
    /// <summary>
    /// This name is distinct from PreparerIdName below: this one backs a string key, while
    /// PreparerIdName backs the Guid key. Mixing them up would read the wrong entry.
    /// </summary>
    public const string PreparerPreparerIdName = "PreparerPreparerId";
    public const string PreparerFullNameName = "PreparerFullName";
    public const string PreparerIdName = "PreparerId";


    /// <summary>
    /// Each key's Name comes from the constant above, so the two cannot drift apart within this
    /// class. IntrinsicType records the value type expected for that entry.
    /// </summary>
    public static readonly MetadataKey PreparerEIN = new MetadataKey { Name = PreparerEINName, IntrinsicType = typeof(string), PersistValue = true };
    /// <summary>
    /// Typed bool, like PreparerShouldPrintSignature, PreparerIsERO and PreparerIsForeignPreparer.
    /// Values stored under these keys are expected to be booleans rather than text.
    /// </summary>
    public static readonly MetadataKey PreparerIsSelfEmployed = new MetadataKey { Name = PreparerIsSelfEmployedName, IntrinsicType = typeof(bool), PersistValue = true };
    public static readonly MetadataKey PreparerSSN = new MetadataKey { Name = PreparerSSNName, IntrinsicType = typeof(string), PersistValue = true };
    /// <summary>
    /// PreparerPTIN is a string key, so any leading zeros survive as written.
    /// </summary>
    public static readonly MetadataKey PreparerPTIN = new MetadataKey { Name = PreparerPTINName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerShouldPrintSignature = new MetadataKey { Name = PreparerShouldPrintSignatureName, IntrinsicType = typeof(bool), PersistValue = true };
    public static readonly MetadataKey PreparerFirmName = new MetadataKey { Name = PreparerFirmNameName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerStreetAddress = new MetadataKey { Name = PreparerStreetAddressName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerCity = new MetadataKey { Name = PreparerCityName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerState = new MetadataKey { Name = PreparerStateName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerZip = new MetadataKey { Name = PreparerZipName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerEmailAddress = new MetadataKey { Name = PreparerEmailAddressName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerPhoneNumber = new MetadataKey { Name = PreparerPhoneNumberName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerFaxNumber = new MetadataKey { Name = PreparerFaxNumberName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerIsERO = new MetadataKey { Name = PreparerIsEROName, IntrinsicType = typeof(bool), PersistValue = true };
    public static readonly MetadataKey PreparerDisplayName = new MetadataKey { Name = PreparerDisplayNameName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerFirstName = new MetadataKey { Name = PreparerFirstNameName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerLastName = new MetadataKey { Name = PreparerLastNameName, IntrinsicType = typeof(string), PersistValue = true };
    /// <summary>
    /// Although the name mentions a file, this key's value is typed as a string.
    /// </summary>
    public static readonly MetadataKey PreparerCentralizedAuthorizationFile = new MetadataKey { Name = PreparerCentralizedAuthorizationFileName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerIsForeignPreparer = new MetadataKey { Name = PreparerIsForeignPreparerName, IntrinsicType = typeof(bool), PersistValue = true };
    public static readonly MetadataKey PreparerForeignCountry = new MetadataKey { Name = PreparerForeignCountryName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerEFIN = new MetadataKey { Name = PreparerEFINName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerEROPin = new MetadataKey { Name = PreparerEROPinName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerSSPin = new MetadataKey { Name = PreparerSSPinName, IntrinsicType = typeof(string), PersistValue = true };
    /// <summary>
    /// PreparerDCNCounter and PreparerDCNMax are the only int-typed keys in this class. Code that
    /// treats them as a counter and its upper limit must read both as integers.
    /// </summary>
    public static readonly MetadataKey PreparerDCNCounter = new MetadataKey { Name = PreparerDCNCounterName, IntrinsicType = typeof(int), PersistValue = true };
    public static readonly MetadataKey PreparerDCNMax = new MetadataKey { Name = PreparerDCNMaxName, IntrinsicType = typeof(int), PersistValue = true };
    public static readonly MetadataKey PreparerNyTPRIN = new MetadataKey { Name = PreparerNyTPRINName, IntrinsicType = typeof(string), PersistValue = true };
    /// <summary>
    /// This key holds a string, unlike PreparerId on the last line, which holds a Guid.
    /// </summary>
    public static readonly MetadataKey PreparerPreparerId = new MetadataKey { Name = PreparerPreparerIdName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey PreparerFullName = new MetadataKey { Name = PreparerFullNameName, IntrinsicType = typeof(string), PersistValue = true };
    /// <summary>
    /// This is the only Guid-typed preparer key, so it matches the Guid identity used by
    /// BasicStoredItem.
    /// </summary>
    public static readonly MetadataKey PreparerId = new MetadataKey { Name = PreparerIdName, IntrinsicType = typeof(System.Guid), PersistValue = true };
  }
}
