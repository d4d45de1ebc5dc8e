using System;
using System.Collections.Generic;
using WebServiceComms;
using FenteDor.Core;
using System.Runtime.InteropServices;// Needed for COM interop
using Sollavo.Utilities;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
    namespace PackageItems
    {
        namespace Types
        {
            /// <summary>
            /// RefundType defines how the refund of a return is delivered.
            /// </summary>
            [ClassInterface(ClassInterfaceType.AutoDual),
             Guid("7DE276D4-A25F-4AB0-A304-AFE26136C708"),
             ComVisible(true)]
            public class RefundType
            {
                #region Fields
                /// <summary>
                /// The fields are assigned only in the constructor.
                /// </summary>
                protected int _id;
                protected string _name;
                protected string _description;
                protected RefundTypeClassType _aldenoType;
                #endregion

                #region Static members
                /// <summary>
                /// Invalid, or unknown type.  This value cannot be used to specify a return type.
                /// </summary>
                public static readonly RefundType Unknown = new RefundType(0, "Unknown", "Invalid or Unknown Type", RefundTypeClassType.rfd_Unknown);
                /// <summary>
                /// Another name for the Unknown Singleton
                /// </summary>
                public static readonly RefundType Null = RefundType.Unknown;
                /// <summary>
                /// Refund Anticipation Loan
                /// </summary>                
                public static readonly RefundType RAL = new RefundType(1, "RAL", "RAL", RefundTypeClassType.rfd_Anticipation_Loan);
                /// <summary>
                /// The ids are not in declaration order: DirectDeposit is 4, ERC is 2 and
                /// PaperCheck is 3. ParseId matches on the number, not on position.
                /// </summary>
                public static readonly RefundType DirectDeposit = new RefundType(4, "DirectDeposit", "Direct Deposit", RefundTypeClassType.rfd_Unknown);
                public static readonly RefundType ERC = new RefundType(2, "ERC", "ERC", RefundTypeClassType.rfd_Refund_Check);
                public static readonly RefundType PaperCheck = new RefundType(3, "PaperCheck", "Paper Check", RefundTypeClassType.rfd_Paper_Check);
                #endregion

                #region Static Fields and Methods
                /// <summary>
                /// A static lookup table for <see cref="RefundType"/> objects, keyed by Id.
                /// </summary>
                private static IDictionary<int, RefundType> _lookupById = StaticFieldLookupGenerator.CreateLookup<int, RefundType>(
                    delegate(RefundType p) { return p.Id; }
                );

                /// <summary>
                /// A static lookup table for <see cref="RefundType"/> objects, keyed by Name.
                /// </summary>
                private static IDictionary<string, RefundType> _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, RefundType>(
                    delegate(RefundType p) { return p.Name; }, StringComparer.Ordinal
                );

                /// <summary>
                /// A static lookup table for <see cref="RefundType"/> objects, keyed by AldenoType.
                /// </summary>
                private static IDictionary<RefundTypeClassType, RefundType> _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<RefundTypeClassType, RefundType>(
                    delegate(RefundType p) { return p.AldenoType; }
                );
                #endregion

                #region Constructors
                /// <summary>
                /// The constructor is protected, so the set of refund types is limited to these
                /// static fields.
                /// </summary>
                protected RefundType(int id, string name, string description, RefundTypeClassType aldenoType)
                {
                    _id = id;
                    _name = name;
                    _description = description;
                    _aldenoType = aldenoType;
                }
                #endregion

                #region Properties

                /// <summary>
                /// The internally defined ID number of the refund type.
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
                /// The related <see cref="RefundTypeClassType"/> from the return functions
                /// </summary>
                public RefundTypeClassType AldenoType { get { return _aldenoType; } }

                /// <summary>
                /// Callers receive the shared table, not a copy.
                /// </summary>
                public static IDictionary<int, RefundType> LookupById { get { return _lookupById; } }
                #endregion

                #region Public Methods

                /// <summary>
                /// An unmatched id gives Unknown, the instance with Id 0, and never null. For
                /// example, ParseId(5) returns Unknown.
                /// </summary>
                public static RefundType ParseId(int idValue)
                {
                    RefundType retValue;
                    if (_lookupById.TryGetValue(idValue, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// Names are compared ordinally and case-sensitively. "DirectDeposit" matches, but
                /// "Direct Deposit" (the Description) and "directdeposit" both return Unknown.
                /// </summary>
                public static RefundType ParseName(string name)
                {
                    RefundType retValue;
                    if (_lookupByName.TryGetValue(name, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// A RefundTypeClassType with no match in the table returns Unknown.
                /// </summary>
                public static RefundType ParseAldenoType(RefundTypeClassType type)
                {
                    RefundType retValue;
                    if (_lookupByAldenoType.TryGetValue(type, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// There is no null check, so converting a null RefundType to int throws a
                /// NullReferenceException.
                /// </summary>
                public static implicit operator int(RefundType type)
                {
                    return type.Id;
                }

                /// <summary>
                /// Every int converts. One with no match becomes Unknown, so the round trip 5 to
                /// RefundType to int yields 0.
                /// </summary>
                public static implicit operator RefundType(int id)
                {
                    return ParseId(id);
                }

                public static bool operator ==(RefundType x, RefundType y)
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
                    // Equality depends only on Name, compared ordinally.
                    return (x.Name == y.Name);
                }

                public static bool operator !=(RefundType x, RefundType y)
                {
                    return !(x == y);
                }

                public override bool Equals(object obj)
                {
                    return ((obj is RefundType) && (this == (RefundType)obj));
                }

                public override int GetHashCode()
                {
                    // Hashing on Name matches the rule used by ==.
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
