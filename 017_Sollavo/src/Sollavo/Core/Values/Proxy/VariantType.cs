/*
 * VariantType is a one-byte type tag backed by a static table of 256 slots that holds each tag's
 * name. The static constructor fills the table with the core types, then records the lowest and
 * highest VariantTypeNum values as the reserved core range. Applications can add their own tags
 * above that range through the public DefineValueType. Equality, ordering and hashing use TypeNum
 * alone. FromType maps a .NET type to a tag, and VariantTypeGenericHelper caches that mapping per
 * pair of generic arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.Values.Proxy
{
    [DebuggerDisplay("VariantType:{Name}")]
    public struct VariantType : IComparable<VariantType>, IEquatable<VariantType>
    {
        /// <summary>
        /// Static field initialisers run before this body, so _valueTypes already exists when
        /// DefineValueType indexes it. Core types go through the private overloads, which skip the
        /// range check, and MaxCoreValueTypeNum reads 0 until the enum bounds are computed at the
        /// end.
        /// </summary>
        static VariantType()
        {
            Unknown  = DefineValueType(VariantTypeNum.Unknown,  "Unknown");
            Empty    = DefineValueType(VariantTypeNum.Empty,    "Empty");
            Unset    = DefineValueType(VariantTypeNum.Unset,    "Unset");
            Sentinal = DefineValueType(VariantTypeNum.Sentinal, "Sentinal");

            Double   = DefineValueType(VariantTypeNum.Double,   "Double");
            Int32    = DefineValueType(VariantTypeNum.Int32,    "Int32");
            String   = DefineValueType(VariantTypeNum.String,   "String");
            Boolean  = DefineValueType(VariantTypeNum.Boolean,  "Boolean");
            Guid     = DefineValueType(VariantTypeNum.Guid,     "Guid");
            DateTime = DefineValueType(VariantTypeNum.DateTime, "DateTime");
            ValueList    = DefineValueType(VariantTypeNum.ValueList,    "ValueList");

            EnhancedValue = DefineValueType(VariantTypeNum.EnhancedValue, "EnhancedValue");
            ByteArray     = DefineValueType(VariantTypeNum.ByteArray,     "ByteArray");
            Decimal       = DefineValueType(VariantTypeNum.Decimal,       "Decimal");

            AppDefined = DefineValueType(VariantTypeNum.AppDefined, "AppDefined");


            // Taken from the enum itself, so the reserved range follows VariantTypeNum even if a
            // member has no definition above.
            _minCoreValueTypeNum =  Enum.GetValues(typeof(VariantTypeNum)).Cast<int>().Min();
            _maxCoreValueTypeNum = Enum.GetValues(typeof(VariantTypeNum)).Cast<int>().Max();
        }



        /// <summary>
        /// Indexed directly by TypeNum; unused entries are default structs, so only IsDefined marks
        /// a slot as in use.
        /// </summary>
        private static readonly VariantDef[] _valueTypes = new VariantDef[256];

        /// <summary>
        /// Highest number defined so far, core or app-defined; it bounds the AllValueTypes loops.
        /// </summary>
        private static int _maxValueTypeNum;

        private readonly static int _minCoreValueTypeNum;
        private readonly static int _maxCoreValueTypeNum;


        public static VariantType Unknown;

        public static VariantType Empty;

        public static VariantType Unset;

        public static VariantType Sentinal;

        public static VariantType Double;

        public static VariantType Int32;

        public static VariantType String;

        public static VariantType Boolean;

        public static VariantType Guid;

        public static VariantType DateTime;

        public static VariantType ValueList;

        public static VariantType EnhancedValue;

        public static VariantType ByteArray;

        public static VariantType Decimal;

        public static VariantType AppDefined;


        /// <summary>
        /// The only instance state, so two VariantType values with the same number are
        /// indistinguishable.
        /// </summary>
        public byte TypeNum;

        private VariantType(byte typeNum)
        {
            TypeNum = typeNum;
        }

        private static VariantType DefineValueType(VariantTypeNum typeNum, string name)
        {
            return DefineValueType((byte) typeNum, name);
        }

        /// <summary>
        /// Maximum value type ID for core types (reserved)
        /// </summary>
        public static byte MaxCoreValueTypeNum
        {
            get
            {
                return (byte) _maxCoreValueTypeNum;
            }
        }

        private static VariantType DefineValueType(byte typeNum, string name)
        {
            // Each number can be defined only once; a second definition, core or app-defined,
            // throws.
            if (_valueTypes[typeNum].IsDefined)
                throw new InvalidOperationException("ValueType already defined");

            var valueType = new VariantType(typeNum);
            _valueTypes[typeNum] = new VariantDef { IsDefined = true, Name = name, VariantType = valueType };
            if (typeNum > _maxValueTypeNum)
                _maxValueTypeNum = typeNum;

            return valueType;
        }

        /// <summary>
        /// App-defined tags must lie above MaxCoreValueTypeNum and be at most 255. A core number,
        /// or one such as 256 or 300, throws ArgumentOutOfRangeException.
        /// </summary>
        public static VariantType DefineValueType(int typeNum, string name)
        {
            if (typeNum <= MaxCoreValueTypeNum ||
                typeNum > 255)
            {
                throw new ArgumentOutOfRangeException("typeNum");
            }

            return DefineValueType((byte) typeNum, name);
        }


        /// <summary>
        /// An undefined number returns a default entry whose TypeNum is 0, not the number
        /// requested. A number outside 0 to 255 throws IndexOutOfRangeException.
        /// </summary>
        public static implicit operator VariantType(int valueTypeNum)
        {
            return _valueTypes[valueTypeNum].VariantType;
        }

        public static implicit operator int(VariantType valueType)
        {
            return valueType.TypeNum;
        }

        public int CompareTo(VariantType other)
        {
            return TypeNum.CompareTo(other.TypeNum);
        }

        public bool Equals(VariantType other)
        {
            return TypeNum == other.TypeNum;
        }

        public override string ToString()
        {
            return Name;
        }


        public string Name
        {
            get
            {
                return _valueTypes[TypeNum].Name;
            }
        }

        public static IEnumerable<VariantType> CoreValueTypes
        {
            get
            {
                // Walks every number in the core range, so a gap in VariantTypeNum would yield a
                // default VariantType here and a null name in the loop below.
                for (int i = _minCoreValueTypeNum; i <= _maxCoreValueTypeNum; i++)
                {
                    yield return _valueTypes[i].VariantType;
                }
            }
        }

        public static IEnumerable<string> CoreValueTypeNames
        {
            get
            {
                for (int i = _minCoreValueTypeNum; i <= _maxCoreValueTypeNum; i++)
                {
                    yield return _valueTypes[i].Name;
                }
            }
        }

        public static IEnumerable<VariantType> AllValueTypes
        {
            get
            {
                // Skips undefined slots, unlike the core lists. App-defined tags sit above the
                // core range, so they come after the core ones.
                for (int i = 0; i <= _maxValueTypeNum; i++)
                {
                    if (_valueTypes[i].IsDefined)
                    {
                        yield return _valueTypes[i].VariantType;
                    }
                }
            }
        }

        public static IEnumerable<string> AllValueTypeNames
        {
            get
            {
                for (int i = 0; i <= _maxValueTypeNum; i++)
                {
                    if (_valueTypes[i].IsDefined)
                    {
                        yield return _valueTypes[i].Name;
                    }
                }
            }
        }



        public static bool operator ==(VariantType t1, VariantType t2)
        {
            return t1.TypeNum == t2.TypeNum;
        }

        public static bool operator !=(VariantType t1, VariantType t2)
        {
            return t1.TypeNum != t2.TypeNum;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            // Requires an exact boxed VariantType, so an int with the same number is not equal
            // despite the implicit conversions.
            if (obj.GetType() != typeof(VariantType))
                return false;

            return ((VariantType)obj).TypeNum == TypeNum;
        }

        public override int GetHashCode()
        {
            return TypeNum.GetHashCode();
        }



        /// <summary>
        /// null means Empty; otherwise only the runtime type decides, never the contents.
        /// </summary>
        public static VariantType FromTypeOfObject<TValue>(object value)
        {
            if (value == null)
            {
                return Empty;
            }

            return FromType<TValue>(value.GetType());
        }

        public static VariantType FromType<TValue>(Type netType)
        {
            // The TypeCode switch runs before the interface checks, so a string is classified as
            // String even though it also enumerates chars.
            switch (Type.GetTypeCode(netType))
            {
                case TypeCode.Boolean:
                    return Boolean;

                case TypeCode.Int32:
                    return Int32;

                case TypeCode.Double:
                    return Double;

                case TypeCode.String:
                    return String;

                case TypeCode.DateTime:
                    return DateTime;

                case TypeCode.Decimal:
                    return Decimal;

                default:
                    if (netType == typeof(Guid))
                        return Guid;

                    if (netType == typeof(byte[]))
                        return ByteArray;

                    // Any type implementing IEnumerable<TValue> counts as a list, for example
                    // List<TValue> or TValue[].
                    if (netType == typeof(IEnumerable<TValue>) || netType.ImplementsInterface<IEnumerable<TValue>>())
                        return ValueList;

                    if (netType == typeof (EnhancedValue<TValue>))
                        return EnhancedValue;

                    if (netType == typeof (AppDefinedValue<TValue>))
                        return AppDefined;

                    // FromType never returns Unknown; unsupported types throw instead.
                    throw new InvalidCastException(
                        "FromType not implemented for this type.  Did you mean to call RuntimeVariantType.FromType instead?");
            }
        }



        /// <summary>
        /// Name and VariantType are meaningful only when IsDefined is true; in unused slots Name is
        /// null.
        /// </summary>
        private struct VariantDef
        {
            public bool IsDefined;
            public VariantType VariantType;
            public string Name;
        }
    }

    /// <summary>
    /// Computes FromType&lt;TValue&gt;(typeof(TObject)) on first read and keeps it per closed
    /// generic type, using Unknown as the not-yet-computed mark. FromType never returns Unknown, so
    /// a cached result is never mistaken for the mark. If FromType throws, nothing is cached, and
    /// the next read tries again.
    /// </summary>
    public static class VariantTypeGenericHelper<TValue, TObject>
    {
        public static VariantType VariantType
        {
            get
            {
                if (_type.TypeNum != VariantType.Unknown.TypeNum)
                    return _type;

                _type = VariantType.FromType<TValue>(typeof (TObject));
                return _type;
            }
        }

        private static VariantType _type = VariantType.Unknown;
    }
}
