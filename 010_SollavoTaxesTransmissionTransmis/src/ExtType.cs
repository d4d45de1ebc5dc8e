using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;// Needed for COM interop
using WebServiceComms;
using FenteDor.Core;
using Sollavo.Utilities;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
    namespace PackageItems
    {
        namespace Types
        {
            /// <summary>
            /// ExtType is an enumeration of the basic types of extensions used in the TransmissionPackage.
            /// </summary>
            [Guid("C0516BFB-B076-4843-B708-56512F514985"),
             ClassInterface(ClassInterfaceType.AutoDual),
             ComVisible(true)]
            public class ExtType
            {
                #region Fields
                /// <summary>
                /// The fields are written only by the constructor, so each instance keeps the
                /// values it was created with.
                /// </summary>
                protected int _id;
                protected string _name;
                protected string _description;
                protected ExtensionType _aldenoType;
                #endregion

                #region Static members
                /// <summary>
                /// Invalid, or unknown type.  This value cannot be used to specify a return type.
                /// </summary>
                public static readonly ExtType Unknown = new ExtType(0, "Unknown", "Invalid or Unknown Type", ExtensionType.Undefined);
                /// <summary>
                /// Another name for the Unknown Singleton
                /// </summary>
                public static readonly ExtType Null = ExtType.Unknown;
                /// <summary>
                /// The names here are the digits "1", "2" and "3", not words, so
                /// ParseName("Federal") returns Unknown, while ParseName("1") returns Federal.
                /// </summary>
                public static readonly ExtType Federal = new ExtType(1, "1", "1", ExtensionType.ExtFederal);
                public static readonly ExtType Business = new ExtType(2, "2", "2", ExtensionType.ExtBusiness);
                public static readonly ExtType Other = new ExtType(3, "3", "3", ExtensionType.ExtOther);
                #endregion

                #region Static Fields and Methods
                /// <summary>
                /// A static lookup table for <see cref="ExtType"/> objects, keyed by Id.
                /// </summary>
                private static IDictionary<int, ExtType> _lookupById = StaticFieldLookupGenerator.CreateLookup<int, ExtType>(
                    delegate(ExtType p) { return p.Id; }
                );

                /// <summary>
                /// A static lookup table for <see cref="ExtType"/> objects, keyed by Name.
                /// </summary>
                private static IDictionary<string, ExtType> _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, ExtType>(
                    delegate(ExtType p) { return p.Name; }, StringComparer.Ordinal
                );

                /// <summary>
                /// A static lookup table for <see cref="ExtType"/> objects, keyed by AldenoType.
                /// </summary>
                private static IDictionary<ExtensionType, ExtType> _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<ExtensionType, ExtType>(
                    delegate(ExtType p) { return p.AldenoType; }
                );
                #endregion

                #region Constructors
                /// <summary>
                /// The constructor is protected, so new values come only from the static fields
                /// above or from a subclass. This is what keeps the lookup tables a fixed set.
                /// </summary>
                protected ExtType(int id, string name, string description, ExtensionType aldenoType)
                {
                    _id = id;
                    _name = name;
                    _description = description;
                    _aldenoType = aldenoType;
                }
                #endregion

                #region Properties

                /// <summary>
                /// The internally defined ID number of the extension.
                /// </summary>
                public int Id { get { return _id; } }

                /// <summary>
                /// The printed name of the code.
                /// </summary>
                public string Name { get { return _name; } }


                /// <summary>
                /// The text definition of the code.
                /// </summary>
                public string Description { get { return _description; } }

                /// <summary>
                /// The related <see cref="ExtensionType"/> from the return functions
                /// </summary>
                public ExtensionType AldenoType { get { return _aldenoType; } }

                /// <summary>
                /// This exposes the live table keyed by Id. Callers get the same dictionary object,
                /// not a copy.
                /// </summary>
                public static IDictionary<int, ExtType> LookupById { get { return _lookupById; } }
                #endregion

                #region Public Methods

                /// <summary>
                /// An id with no match returns the Unknown instance, never a null reference. For
                /// example, ParseId(99) gives Unknown, whose Id is 0.
                /// </summary>
                public static ExtType ParseId(int idValue)
                {
                    ExtType retValue;
                    if (_lookupById.TryGetValue(idValue, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// The match is ordinal and case-sensitive, because the table was built with
                /// StringComparer.Ordinal. A name with no match returns Unknown.
                /// </summary>
                public static ExtType ParseName(string name)
                {
                    ExtType retValue;
                    if (_lookupByName.TryGetValue(name, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// An ExtensionType with no matching instance returns Unknown rather than throwing.
                /// </summary>
                public static ExtType ParseAldenoType(ExtensionType type)
                {
                    ExtType retValue;
                    if (_lookupByAldenoType.TryGetValue(type, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// A null ExtType makes this conversion throw a NullReferenceException, because it
                /// reads Id with no check.
                /// </summary>
                public static implicit operator int(ExtType type)
                {
                    return type.Id;
                }

                /// <summary>
                /// Any int converts without error. An id with no match becomes Unknown, so
                /// converting 7 to an ExtType and back to int gives 0.
                /// </summary>
                public static implicit operator ExtType(int id)
                {
                    return ParseId(id);
                }

                public static bool operator ==(ExtType x, ExtType y)
                {
                    // Two nulls are equal; a null and a non-null are not
                    if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
                    {
                        return true;
                    }
                    if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                    {
                        return false;
                    }
                    // Equality compares Name only, with ordinal string comparison, so Id,
                    // Description and AldenoType play no part.
                    return (x.Name == y.Name);
                }

                public static bool operator !=(ExtType x, ExtType y)
                {
                    return !(x == y);
                }

                public override bool Equals(object obj)
                {
                    return ((obj is ExtType) && (this == (ExtType)obj));
                }

                /// <summary>
                /// The hash uses the same Name that == compares, so equal instances always produce
                /// equal hashes.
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
            }
        }
    }
}
