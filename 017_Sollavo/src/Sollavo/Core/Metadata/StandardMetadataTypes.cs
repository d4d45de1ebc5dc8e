/*
 * Defines the built-in MimeType and Name descriptors as public static fields, each with a string
 * intrinsic type and persisted values. Their Ids come from unchecked casts of high-bit hex
 * constants, so both are negative ints.
 */
using System;

namespace Sollavo.Core.Metadata {
  [NamedValue(NameName, "")]
  [NamedValue(MimeTypeName, "")]
  public sealed class StandardMetadataTypes {
    public const string MimeTypeName = "MimeType";
    public const Int32 MimeTypeId = unchecked((int)0x80000001);

    public readonly static MetadataTypeDescriptor MimeType = new MetadataTypeDescriptor {
      Name = MimeTypeName,
      Id = MimeTypeId,
      IntrinsicType = typeof(string),
      PersistValue = true
    };

    public const string NameName = "Name";
    public const Int32 NameId = unchecked((int)0x80000002);

    public readonly static MetadataTypeDescriptor Name = new MetadataTypeDescriptor {
      Name = NameName,
      Id = NameId,
      IntrinsicType = typeof(string),
      PersistValue = true
    };
  }
}
