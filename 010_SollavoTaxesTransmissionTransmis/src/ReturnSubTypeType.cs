using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;// Needed for COM interop
using Sollavo.Utilities;
using WebServiceComms;
using FenteDor.Core;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
    namespace PackageItems
    {
        namespace Types
        {
            /// <summary>
            /// ReturnSubTypeType is an enumeration of the basic types of returns used in the TransmissionPackage.
            /// </summary>
            [ClassInterface(ClassInterfaceType.AutoDual),
             ComVisible(true),
             Guid("11480F8D-02EC-41ED-A9E5-C71024A70950")]
            public class ReturnSubTypeType
            {
                #region Fields
                /// <summary>
                /// Within this class these are set only by the protected constructor and never
                /// reassigned, so an instance's keys in the lookup tables and its hash stay stable.
                /// </summary>
                protected int _id;
                protected string _name;
                protected string _description;
                protected ReturnSubTypeClassType _aldenoType;
                #endregion

                #region Static members
                /// <summary>
                /// Invalid, or unknown type.  This value cannot be used to specify a return type.
                /// </summary>
                public static readonly ReturnSubTypeType Unknown = new ReturnSubTypeType(0, "Unknown", "Invalid or Unknown Type", ReturnSubTypeClassType.Amended);
                /// <summary>
                /// Another name for the Unknown Singleton
                /// </summary>
                public static readonly ReturnSubTypeType Null = ReturnSubTypeType.Unknown;

                /// <summary>
                /// The Amended Return Subtype.
                /// </summary>
                public static readonly ReturnSubTypeType Amended = new ReturnSubTypeType(20, "Amended", "Amended", ReturnSubTypeClassType.Amended);
                /// <summary>
                /// The short form of the Amended Return subtype.
                /// </summary>
                public static readonly ReturnSubTypeType AmendedShort = new ReturnSubTypeType(21, "AmendedShort", "Amended Short", ReturnSubTypeClassType.AmendedShort);
                /// <summary>
                /// The annual 940 return subtype.
                /// </summary>
                public static readonly ReturnSubTypeType Annual940 = new ReturnSubTypeType(5, "Annual940", "Annual 940", ReturnSubTypeClassType.rsub_Annual_940);
                /// <summary>
                /// Ids follow no order here: Annual940 is 5, Annual943 23, Annual945 24 and
                /// Annual944 10, so anything that stores or sends the number must use Id, never a
                /// field's position.
                /// </summary>
                public static readonly ReturnSubTypeType Annual943 = new ReturnSubTypeType(23, "Annual943", "Annual 943", ReturnSubTypeClassType.rsub_Annual_943);
                public static readonly ReturnSubTypeType Annual945 = new ReturnSubTypeType(24, "Annual945", "Annual 945", ReturnSubTypeClassType.rsub_Annual_945);
                public static readonly ReturnSubTypeType Annual944 = new ReturnSubTypeType(10, "Annual944", "Annual 944", ReturnSubTypeClassType.rsub_Annual_944);
                /// <summary>
                /// A correction return subtype.
                /// </summary>
                public static readonly ReturnSubTypeType Correction = new ReturnSubTypeType(3, "Correction", "Correction", ReturnSubTypeClassType.Correction);
                /// <summary>
                /// An extension return sub type enumeration value.
                /// </summary>
                public static readonly ReturnSubTypeType Extension = new ReturnSubTypeType(2, "Extension", "Extension", ReturnSubTypeClassType.Extension);
                /// <summary>
                /// Grantor Return SubType (FID)
                /// </summary>
                public static readonly ReturnSubTypeType Grantor = new ReturnSubTypeType(22, "Grantor", "Grantor", ReturnSubTypeClassType.GrantorFIDTV);
                /// <summary>
                /// Among the instances declared in this class no Id is 4, 8, 9, 12 or 13, so
                /// ParseId on any of those numbers gives Null.
                /// </summary>
                public static readonly ReturnSubTypeType JFile = new ReturnSubTypeType(16, "JFile", "JFile", ReturnSubTypeClassType.rsub_JFiler);
                public static readonly ReturnSubTypeType Other = new ReturnSubTypeType(11, "Other", "Other", ReturnSubTypeClassType.rsub_Other);
                public static readonly ReturnSubTypeType Payment = new ReturnSubTypeType(18, "Payment", "Payment", ReturnSubTypeClassType.rsub_Payment);
                public static readonly ReturnSubTypeType Period = new ReturnSubTypeType(19, "Period", "Period", ReturnSubTypeClassType.Period);
                public static readonly ReturnSubTypeType Pin = new ReturnSubTypeType(7, "Pin", "Pin", ReturnSubTypeClassType.Pin);
                public static readonly ReturnSubTypeType Property = new ReturnSubTypeType(15, "Property", "Property", ReturnSubTypeClassType.rsub_Property);
                public static readonly ReturnSubTypeType Quarterly = new ReturnSubTypeType(6, "Quarterly", "Quarterly", ReturnSubTypeClassType.rsub_Quarterly);
                /// <summary>
                /// Return has Id 1, the lowest after Unknown's 0, even though it is declared near
                /// the end.
                /// </summary>
                public static readonly ReturnSubTypeType Return = new ReturnSubTypeType(1, "Return", "Return", ReturnSubTypeClassType.Return);
                public static readonly ReturnSubTypeType Return990 = new ReturnSubTypeType(17, "Return990", "Return 990", ReturnSubTypeClassType.Return_990);
                /// <summary>
                /// Static field initializers run in textual order, so this last instance already
                /// exists when the lookup tables below are initialized; a value declared after
                /// those tables would still be null while they are built.
                /// </summary>
                public static readonly ReturnSubTypeType SBT = new ReturnSubTypeType(14, "SBT", "SBT", ReturnSubTypeClassType.SBT);
                #endregion

                #region Static Fields and Methods
                /// <summary>
                /// A static lookup table for <see cref="ReturnSubTypeType"/> objects, keyed by Id.
                /// </summary>
                private static IDictionary<int, ReturnSubTypeType> _lookupById = StaticFieldLookupGenerator.CreateLookup<int, ReturnSubTypeType>(
                    delegate(ReturnSubTypeType p) { return p.Id; }
                );

                /// <summary>
                /// A static lookup table for <see cref="ReturnSubTypeType"/> objects, keyed by Name.
                /// </summary>
                private static IDictionary<string, ReturnSubTypeType> _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, ReturnSubTypeType>(
                    delegate(ReturnSubTypeType p) { return p.Name; }, StringComparer.Ordinal
                );

                /// <summary>
                /// A static lookup table for <see cref="ReturnSubTypeType"/> objects, keyed by AldenoType.
                /// </summary>
                private static IDictionary<ReturnSubTypeClassType, ReturnSubTypeType> _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<ReturnSubTypeClassType, ReturnSubTypeType>(
                    delegate(ReturnSubTypeType p) { return p.AldenoType; }
                );

                #endregion

                #region Constructors
                /// <summary>
                /// Protected, so outside code cannot make new values and has to use the static
                /// fields or the Parse methods.
                /// </summary>
                protected ReturnSubTypeType(int id, string name, string description, ReturnSubTypeClassType aldenoType)
                {
                    _id = id;
                    _name = name;
                    _description = description;
                    _aldenoType = aldenoType;
                }
                #endregion

                #region Properties

                /// <summary>
                /// The internally defined ID number of the return type.
                /// </summary>
                public int Id { get { return _id; } }

                /// <summary>
                /// The printed name of the return type.
                /// </summary>
                public string Name { get { return _name; } }


                /// <summary>
                /// The text definition of the return type.
                /// </summary>
                public string Description { get { return _description; } }

                /// <summary>
                /// The related <see cref="ReturnSubTypeClassType"/> from the return functions
                /// </summary>
                public ReturnSubTypeClassType AldenoType { get { return _aldenoType; } }

                /// <summary>
                /// Returns the Id table itself, not a copy, so callers read the same dictionary
                /// that ParseId uses.
                /// </summary>
                public static IDictionary<int, ReturnSubTypeType> LookupById { get { return _lookupById; } }
                #endregion

                #region Public Methods

                /// <summary>
                /// Looks the number up in the Id table: ParseId(17) gives Return990 and ParseId(1)
                /// gives Return, while ParseId(4) falls through to Null with Id 0.
                /// </summary>
                public static ReturnSubTypeType ParseId(int idValue)
                {
                    ReturnSubTypeType retValue;
                    if (_lookupById.TryGetValue(idValue, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// Matches Name, not Description, and the Name table is given an ordinal comparer,
                /// so ParseName("Return990") gives Return990, but "Return 990" or "return990" gives
                /// Null.
                /// </summary>
                public static ReturnSubTypeType ParseName(string name)
                {
                    ReturnSubTypeType retValue;
                    if (_lookupByName.TryGetValue(name, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// Unknown and Amended both carry ReturnSubTypeClassType.Amended, so this key alone
                /// cannot tell them apart and which one comes back depends on how the table was
                /// built; a class value no instance carries yields Null.
                /// </summary>
                public static ReturnSubTypeType ParseAldenoType(ReturnSubTypeClassType type)
                {
                    ReturnSubTypeType retValue;
                    if (_lookupByAldenoType.TryGetValue(type, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// Yields the Id, so Annual940 converts to 5; a null reference throws
                /// NullReferenceException because Id is read on it.
                /// </summary>
                public static implicit operator int(ReturnSubTypeType type)
                {
                    return type.Id;
                }

                /// <summary>
                /// Goes through ParseId, so an unknown number never throws: 99 becomes Null, and
                /// converting that back to int gives 0, not 99.
                /// </summary>
                public static implicit operator ReturnSubTypeType(int id)
                {
                    return ParseId(id);
                }

                /// <summary>
                /// Operators are bound at compile time, so operands typed as object use reference
                /// equality instead of this Name comparison.
                /// </summary>
                public static bool operator ==(ReturnSubTypeType x, ReturnSubTypeType y)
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
                    // Only Name decides, compared ordinally: AmendedShort and Amended differ, and
                    // Null equals Unknown because they are one object; this matches GetHashCode,
                    // which also uses Name.
                    return (x.Name == y.Name);
                }

                /// <summary>
                /// Defined as the exact negation of ==, so the null handling and Name rule carry
                /// over.
                /// </summary>
                public static bool operator !=(ReturnSubTypeType x, ReturnSubTypeType y)
                {
                    return !(x == y);
                }

                /// <summary>
                /// Returns false for null or an object of any other type, since the is test fails,
                /// and otherwise defers to the == operator above.
                /// </summary>
                public override bool Equals(object obj)
                {
                    return ((obj is ReturnSubTypeType) && (this == (ReturnSubTypeType)obj));
                }

                /// <summary>
                /// Hashes the Name, the same field == compares, so equal instances hash alike and
                /// work as dictionary keys or set members.
                /// </summary>
                public override int GetHashCode()
                {
                    return _name.GetHashCode();
                }

                /// <summary>
                /// Gives the Name, such as "AmendedShort", not the spaced Description "Amended
                /// Short".
                /// </summary>
                public override string ToString()
                {
                    return Name;
                }
                #endregion
            }
        }
    }
}
