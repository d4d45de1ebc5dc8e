/*
 * Implements type detection, equality and visitor dispatch for CalcValue by inspecting the boxed
 * object in InnerValue. Primitive inner values are classified by their TypeCode. Anything else
 * falls to a chain of runtime type checks for VariantType markers, Guid, byte arrays, value lists,
 * enhanced values and app-defined values. GetValueType and Accept walk the same two-stage
 * dispatch, so a new inner type has to be added to both or the two will disagree. The creator is
 * built in the constructor, so it exists before any inherited Create* call forwards to it.
 */
namespace Sollavo.Core.Values.Proxy.Implementation.CalcValue
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using CalcValue = Sollavo.Core.Values.Proxy.CalcValue;

    /// <summary>
    /// Open, specializable calcvalue proxy that derives from ValueProxyBase and thus automatically
    /// supports all the general abstractions of a value proxy and the creation abstractions of IValueCreator
    /// without one (they all get forwared to Creator AKA NodeAppropriateValueCreator)
    /// </summary>
    /// <typeparam name="TSelf">Denotes the 'self' type (because the proxy is an IValueProxy)</typeparam>
    public class OpenCalcValueProxy<TSelf, TCreator> : ValueProxyBase<TSelf, CalcValue, TCreator>
        where TSelf :class, IValueProxy<CalcValue>
        where TCreator : IValueCreator<CalcValue>, new()
    {
        public OpenCalcValueProxy()
        {
            // This relies on the new() constraint on TCreator. The base class leaves Creator
            // unset, so without this line the forwarded Create* methods would have no creator.
            Creator = new TCreator();
        }

        // -----------
        // Proxy methods
        public override VariantType GetValueType(CalcValue cval)
        {
            if(cval==null)
            {
                // A null CalcValue reports Unknown. A CalcValue whose InnerValue is null throws
                // instead.
                return VariantType.Unknown;
            }

            object innerValue = cval.InnerValue;

            if(innerValue == null)
            {
                // This can happen in quickwatch...
                throw new InvalidOperationException();
            }

            // Types are matched by exact TypeCode, so a boxed long or float inner value is neither
            // Int32 nor Double; it passes every later check and ends at the InvalidCastException.
            switch (Type.GetTypeCode(innerValue.GetType()))
            {
                case TypeCode.Boolean:
                    return VariantType.Boolean;

                case TypeCode.Int32:
                    return VariantType.Int32;

                case TypeCode.Double:
                    return VariantType.Double;

                case TypeCode.String:
                    return VariantType.String;

                case TypeCode.DateTime:
                    return VariantType.DateTime;

                case TypeCode.Decimal:
                    return VariantType.Decimal;

                default:
                    if(innerValue is VariantType)
                    {
                        // Only the Empty, Sentinal and Unset markers are mapped here. A
                        // VariantType with any other TypeNum matches none of the later checks and
                        // throws.
                        switch((VariantTypeNum)((VariantType)innerValue).TypeNum)
                        {
                            case VariantTypeNum.Empty: return VariantType.Empty;
                            case VariantTypeNum.Sentinal: return VariantType.Sentinal;
                            case VariantTypeNum.Unset: return VariantType.Unset;
                        }
                    }
                    if(innerValue is Guid)
                    {
                        return VariantType.Guid;
                    }
                    if(innerValue is byte[])
                    {
                        return VariantType.ByteArray;
                    }
                    if(innerValue is CalcValue[])
                    {
                        return VariantType.ValueList;
                    }
                    if(innerValue is EnhancedValue<CalcValue>)
                    {
                        return VariantType.EnhancedValue;
                    }
                    if(innerValue is AppDefinedValue<CalcValue>)
                    {
                        return VariantType.AppDefined;
                    }

                    throw new InvalidCastException("GetValueType not implemented for this type");
            }
        }

        /// <summary>
        /// Arrays need element-wise comparison because Equals on arrays compares references. Value
        /// lists recurse through IsEqualTo, keyed pairs also need equal keys in the same order, and
        /// byte arrays compare byte by byte.
        /// </summary>
        public override bool IsEqualTo(CalcValue value1, CalcValue value2)
        {
            var of1 = value1.InnerValue;
            var of2 = value2.InnerValue;
            if(of1 is Array)
            {
                if(of1 is CalcValue[] && of2 is CalcValue[])
                {
                    return ((CalcValue[])of1).SequenceEqual((CalcValue[]) of2, IsEqualTo);
                }
                if(of1 is KeyValuePair<string, CalcValue>[] && of2 is KeyValuePair<string, CalcValue>[])
                {
                    return ((KeyValuePair<string, CalcValue>[])of1).SequenceEqual(
                        (KeyValuePair<string, CalcValue>[])of2, (a, b) => a.Key == b.Key && IsEqualTo(a.Value, b.Value));
                }
                if(of1 is byte[] && of2 is byte[])
                {
                    return ((byte[])of1).SequenceEqual((byte[]) of2, (a, b) => a == b);
                }
                // Two arrays of different element types are unequal, and so is an array compared
                // against a non-array.
                return false;  // null, sentinals, all handled
            }
            else
            {
                // Non-array values use the boxed object's Equals, which also requires the same
                // runtime type: an inner int 1 and an inner double 1.0 are unequal.
                return value1.InnerValue.Equals(value2.InnerValue);
            }
        }

        public override TResult Accept<TContext, TResult>(TContext context, CalcValue cvalue, IValueVisitor<TContext, CalcValue, TResult> visitor)
        {
            object innerValue = cvalue.InnerValue;
            if(innerValue == null)
            {
                // This can happen in quickwatch...
                throw new InvalidOperationException();
            }

            // Mirrors GetValueType's dispatch, but instead of returning a type it calls the Visit
            // overload typed for the unboxed value and returns the visitor's result.
            switch (Type.GetTypeCode(innerValue.GetType()))
            {
                case TypeCode.Boolean:
                    return visitor.Visit(context, (bool)innerValue);

                case TypeCode.Int32:
                    return visitor.Visit(context, (int)innerValue);

                case TypeCode.Double:
                    return visitor.Visit(context, (double)innerValue);

                case TypeCode.String:
                    return visitor.Visit(context, (string)innerValue);

                case TypeCode.DateTime:
                    return visitor.Visit(context, (DateTime)innerValue);

                case TypeCode.Decimal:
                    return visitor.Visit(context, (decimal)innerValue);

                default:
                    if (innerValue is VariantType)
                    {
                        // Unlike GetValueType, every VariantType marker goes to VisitSpecial,
                        // including TypeNum values other than Empty, Sentinal and Unset.
                        return visitor.VisitSpecial(context, (VariantTypeNum)((VariantType)innerValue).TypeNum);
                    }

                    if (innerValue is Guid)
                    {
                        return visitor.Visit(context, (Guid)innerValue);
                    }
                    if (innerValue is byte[])
                    {
                        return visitor.Visit(context, (byte[])innerValue);
                    }
                    if (innerValue is CalcValue[])
                    {
                        // The cast to IEnumerable<CalcValue> selects the list overload of Visit.
                        // The visitor receives the stored array itself, not a copy.
                        return visitor.Visit(context, (IEnumerable<CalcValue>)(CalcValue[])innerValue);
                    }
                    if (innerValue is EnhancedValue<CalcValue>)
                    {
                        return visitor.Visit(context, (EnhancedValue<CalcValue>)innerValue);
                    }
                    if (innerValue is AppDefinedValue<CalcValue>)
                    {
                        return visitor.Visit(context, (AppDefinedValue<CalcValue>)innerValue);
                    }

                    throw new InvalidCastException("GetValueType not implemented for this type");
            }
        }
    }
}
