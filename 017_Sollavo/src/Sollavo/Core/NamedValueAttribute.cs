using System;

namespace Sollavo.Core {
  /// <summary>
  /// Allows definition of a named value on a type.
  /// 
  /// Such values may not necessarily be meaningful at runtime, but can be extracted
  /// at runtime.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class,
                  AllowMultiple = true, Inherited = true)]
  public class NamedValueAttribute : Attribute {
    /// <summary>
    /// Description defaults to an empty string. Several instances may sit on one target, as on
    /// StandardMetadataTypes, and derived classes inherit them.
    /// </summary>
    public NamedValueAttribute(string valueName, string description = "") {
      ValueName = valueName;
      Description = description;
    }

    public string ValueName { get; private set; }
    public string Description { get; private set; }
  }
}
