/*
 * Maps .NET types to VariantType tags, adding the runtime's own tags (error, reference, arrays,
 * lambda) beside the core ones. FromTypeOfObject handles null and then defers to FromType.
 * FromType switches on System.TypeCode for primitive types. For TypeCode.Object it checks a fixed
 * series of known types and caches each successful answer by System.Type. Any type it does not
 * recognise raises InvalidCastException.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy
{
    public static class RuntimeVariantType
    {
        /// <summary>
        /// The numeric ids passed to DefineValueType are given here out of numeric order; only the
        /// id and name are tied to each tag.
        /// </summary>
        public static VariantType Error = VariantType.DefineValueType(32, "RuntimeError" );
        public static VariantType Reference = VariantType.DefineValueType(33, "Reference" );
        public static VariantType ValueArray = VariantType.DefineValueType(37, "ValueArray" );
        public static VariantType ArrayRef = VariantType.DefineValueType(35, "ArrayRef" );
        public static VariantType ReflectedReference = VariantType.DefineValueType(36, "ReflectedReference" );
        public static VariantType CellDataArray = VariantType.DefineValueType(34, "CellDataArray" );
        public static VariantType Lambda = VariantType.DefineValueType(38, "Lambda");
        /// <summary>
        /// A null value has no runtime type, so it maps to VariantType.Empty instead of reaching
        /// FromType.
        /// </summary>
        public static VariantType FromTypeOfObject<TValue>(object value)
        {
            if (value == null)
                return VariantType.Empty;
            return FromType<TValue>(value.GetType());
        }
        /// <summary>
        /// Only Object-coded types are stored here. Primitive type codes are resolved directly by
        /// the switch. Failed lookups throw before anything is stored, so they are tried again on
        /// every call.
        /// </summary>
        public static Dictionary<System.Type, VariantType> _fromTypeCache = new Dictionary<Type, VariantType>();
        
        public static VariantType FromType<TValue>(System.Type netType)
        {
            System.TypeCode typeCode = System.Type.GetTypeCode(netType);
            switch (typeCode)
            {
                case TypeCode.Boolean:
                    return VariantType.Boolean;

                // An enum reports its underlying type's code, so CalcValueError is picked out
                // within the Int32 case; any other Int32-coded type maps to VariantType.Int32.
                case TypeCode.Int32:
                    if (netType == typeof(CalcValueError))
                        return Error;
                    return VariantType.Int32;
                case TypeCode.Double:
                    return VariantType.Double;
                case TypeCode.String:
                    return VariantType.String;
                case TypeCode.DateTime:
                    return VariantType.DateTime;
                case TypeCode.Decimal:
                    return VariantType.Decimal;
                // For example, typeof(Guid) has TypeCode.Object. The first call works through the
                // checks below and stores VariantType.Guid. Later calls return it from the cache.
                case TypeCode.Object:
                    {
                        VariantType result;
                        if (_fromTypeCache.TryGetValue(netType, out result))
                        {
                            return result;
                        }
                        // The checks run in order and the first match wins, so this exact-type
                        // test comes before the broader IReference test.
                        if (netType == typeof(ReflectedReference<TValue>))
                        {
                            result = RuntimeVariantType.ReflectedReference;
                        }
                        else if (netType == typeof(IReference) || RuntimeVariantTypeHelper<TValue>.ImplementsIReference(netType))
                        {
                            result = RuntimeVariantType.Reference;
                        }
                        else if (netType == typeof(Guid))
                        {
                            result = VariantType.Guid;
                        }
                        else if (netType == typeof(byte[]))
                        {
                            result = VariantType.ByteArray;
                        }
                        else if (netType == typeof(IEnumerable<TValue>) || RuntimeVariantTypeHelper<TValue>.ImplementsIEnumerable(netType))
                        {
                            result = VariantType.ValueList;
                        }
                        else if (netType == typeof(EnhancedValue<TValue>))
                        {
                            result = VariantType.EnhancedValue;
                        }
                        else if (netType == typeof(AppDefinedValue<TValue>))
                        {
                            result = VariantType.AppDefined;
                        }
                        else
                        {
                            throw new InvalidCastException("FromType not implemented for this type");
                        }
                        _fromTypeCache[netType] = result;
                        return result;
                    }
                // Type codes with no case here, such as Int64 or Single, are not mapped and throw.
                default:
                    throw new InvalidCastException("FromType not implemented for this type");
                

            }
        }


    }

}
