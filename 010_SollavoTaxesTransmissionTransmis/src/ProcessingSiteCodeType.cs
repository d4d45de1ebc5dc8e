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
            /// ProcessingSiteCode defines the site where a return
            /// is processed.
            /// </summary>
            [ClassInterface(ClassInterfaceType.AutoDual),
             Guid("1CA81730-53F6-4904-B183-8E2E82A0C9B1"),
             ComVisible(true)]
            public class ProcessingSiteCodeType
            {
                #region Fields
                /// <summary>
                /// Within this class these are written only by the protected constructor, so each
                /// instance keeps the same Id, Name, Description and class value for its whole
                /// life, which the lookup tables and hashing rely on.
                /// </summary>
                protected int _id;
                protected string _name;
                protected string _description;
                protected ProcessingSiteCodeClassType _aldenoType;
                #endregion

                #region Static members
                /// <summary>
                /// Invalid, or unknown type.  This value cannot be used to specify a return type.
                /// </summary>
                public static readonly ProcessingSiteCodeType Unknown = new ProcessingSiteCodeType(0, "Unknown", "Invalid or Unknown Type", ProcessingSiteCodeClassType.sc_Andover);
                /// <summary>
                /// Another name for the Unknown Singleton
                /// </summary>
                public static readonly ProcessingSiteCodeType Null = ProcessingSiteCodeType.Unknown;
                /// <summary>
                /// Unknown (Id 0) and Andover (Id 1) both carry sc_Andover, so the class-value
                /// table cannot tell them apart; which of the two ParseAldenoType(sc_Andover) gives
                /// back depends on how that table was built.
                /// </summary>
                public static readonly ProcessingSiteCodeType Andover = new ProcessingSiteCodeType(1, "AN", "Andover", ProcessingSiteCodeClassType.sc_Andover);
                /// <summary>
                /// Ids here run from 1 to 13 in declaration order, and every Name is a two-letter
                /// code, while the readable place name sits in Description.
                /// </summary>
                public static readonly ProcessingSiteCodeType KansasCity = new ProcessingSiteCodeType(2, "KA", "Kansas City", ProcessingSiteCodeClassType.sc_Kansas_City);
                public static readonly ProcessingSiteCodeType Fresno = new ProcessingSiteCodeType(3, "FR", "Fresno", ProcessingSiteCodeClassType.sc_Fresno);
                public static readonly ProcessingSiteCodeType Philadelphia = new ProcessingSiteCodeType(4, "PH", "Philadelphia", ProcessingSiteCodeClassType.sc_Philadelphia);
                public static readonly ProcessingSiteCodeType Austin = new ProcessingSiteCodeType(5, "AU", "Austin", ProcessingSiteCodeClassType.sc_Austin);
                public static readonly ProcessingSiteCodeType Ogden = new ProcessingSiteCodeType(6, "OG", "Ogden", ProcessingSiteCodeClassType.sc_Ogden);
                public static readonly ProcessingSiteCodeType Massachusetts = new ProcessingSiteCodeType(7, "MA", "Massachusetts", ProcessingSiteCodeClassType.sc_Massachusetts);
                public static readonly ProcessingSiteCodeType Minnesotta = new ProcessingSiteCodeType(8, "MN", "Minnesotta", ProcessingSiteCodeClassType.sc_Minnesotta);
                public static readonly ProcessingSiteCodeType Pennsylvania = new ProcessingSiteCodeType(9, "PA", "Pennsylvania", ProcessingSiteCodeClassType.sc_Pennsylvania);
                public static readonly ProcessingSiteCodeType NewJersey = new ProcessingSiteCodeType(10, "NJ", "New Jersey", ProcessingSiteCodeClassType.sc_New_Jersey);
                public static readonly ProcessingSiteCodeType Maine = new ProcessingSiteCodeType(11, "ME", "Maine", ProcessingSiteCodeClassType.sc_Maine);
                public static readonly ProcessingSiteCodeType California = new ProcessingSiteCodeType(12, "CA", "California", ProcessingSiteCodeClassType.sc_California);
                /// <summary>
                /// Static field initializers run in textual order, so this last instance already
                /// exists when the lookup tables below are initialized; a value declared after
                /// those tables would still be null while they are built.
                /// </summary>
                public static readonly ProcessingSiteCodeType Texas = new ProcessingSiteCodeType(13, "TX", "Texas", ProcessingSiteCodeClassType.sc_Texas);
                #endregion

                #region Static Fields and Methods
                /// <summary>
                /// A static lookup table for <see cref="ProcessingSiteCodeType"/> objects, keyed by Id.
                /// </summary>
                private static IDictionary<int, ProcessingSiteCodeType> _lookupById = StaticFieldLookupGenerator.CreateLookup<int, ProcessingSiteCodeType>(
                    delegate(ProcessingSiteCodeType p) { return p.Id; }
                );

                /// <summary>
                /// A static lookup table for <see cref="ProcessingSiteCodeType"/> objects, keyed by Name.
                /// </summary>
                private static IDictionary<string, ProcessingSiteCodeType> _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, ProcessingSiteCodeType>(
                    delegate(ProcessingSiteCodeType p) { return p.Name; }, StringComparer.Ordinal
                );

                /// <summary>
                /// A static lookup table for <see cref="ProcessingSiteCodeType"/> objects, keyed by AldenoType.
                /// </summary>
                private static IDictionary<ProcessingSiteCodeClassType, ProcessingSiteCodeType> _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<ProcessingSiteCodeClassType, ProcessingSiteCodeType>(
                    delegate(ProcessingSiteCodeType p) { return p.AldenoType; }
                );
                #endregion

                #region Constructors
                /// <summary>
                /// Protected, so outside code cannot make new values and has to use the static
                /// fields or the Parse methods.
                /// </summary>
                protected ProcessingSiteCodeType(int id, string name, string description, ProcessingSiteCodeClassType aldenoType)
                {
                    _id = id;
                    _name = name;
                    _description = description;
                    _aldenoType = aldenoType;
                }
                #endregion

                #region Properties

                /// <summary>
                /// The internally defined ID number of the processing site.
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
                /// The related <see cref="ProcessingSiteCodeClassType"/> from the return functions
                /// </summary>
                public ProcessingSiteCodeClassType AldenoType { get { return _aldenoType; } }

                /// <summary>
                /// Returns the Id table itself, not a copy, so callers read the same dictionary
                /// that ParseId uses.
                /// </summary>
                public static IDictionary<int, ProcessingSiteCodeType> LookupById { get { return _lookupById; } }
                #endregion

                #region Public Methods

                /// <summary>
                /// Looks the number up in the Id table: ParseId(6) gives Ogden, while a number no
                /// instance here carries, such as 14 or -1, falls through to Null with Id 0.
                /// </summary>
                public static ProcessingSiteCodeType ParseId(int idValue)
                {
                    ProcessingSiteCodeType retValue;
                    if (_lookupById.TryGetValue(idValue, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// Matches the Name code, not the Description, and the Name table is given an
                /// ordinal comparer: ParseName("PH") gives Philadelphia, but "Philadelphia" or "ph"
                /// gives Null.
                /// </summary>
                public static ProcessingSiteCodeType ParseName(string name)
                {
                    ProcessingSiteCodeType retValue;
                    if (_lookupByName.TryGetValue(name, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// A class value that no instance here carries comes back as Null rather than
                /// throwing.
                /// </summary>
                public static ProcessingSiteCodeType ParseAldenoType(ProcessingSiteCodeClassType type)
                {
                    ProcessingSiteCodeType retValue;
                    if (_lookupByAldenoType.TryGetValue(type, out retValue))
                    {
                        return retValue;
                    }
                    return Null;
                }

                /// <summary>
                /// Yields the Id, so Texas converts to 13; a null reference throws
                /// NullReferenceException because Id is read on it.
                /// </summary>
                public static implicit operator int(ProcessingSiteCodeType type)
                {
                    return type.Id;
                }

                /// <summary>
                /// Goes through ParseId, so an unknown number never throws: 14 becomes Null, and
                /// converting that back to int gives 0, not 14.
                /// </summary>
                public static implicit operator ProcessingSiteCodeType(int id)
                {
                    return ParseId(id);
                }

                /// <summary>
                /// Operators are bound at compile time, so operands typed as object use reference
                /// equality instead of this Name comparison.
                /// </summary>
                public static bool operator ==(ProcessingSiteCodeType x, ProcessingSiteCodeType y)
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
                    // Two instances are equal when their Name codes match ordinally. Id and
                    // AldenoType are not compared.
                    return (x.Name == y.Name);
                }

                /// <summary>
                /// Defined as the exact negation of ==, so the null handling and Name rule carry
                /// over.
                /// </summary>
                public static bool operator !=(ProcessingSiteCodeType x, ProcessingSiteCodeType y)
                {
                    return !(x == y);
                }

                /// <summary>
                /// Returns false for null or an object of any other type, since the is test fails,
                /// and otherwise defers to the == operator above.
                /// </summary>
                public override bool Equals(object obj)
                {
                    return ((obj is ProcessingSiteCodeType) && (this == (ProcessingSiteCodeType)obj));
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
                /// Gives the two-letter code, such as "AU" for Austin, not the Description.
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
