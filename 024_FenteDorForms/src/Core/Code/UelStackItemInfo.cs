/*
 * Describes one stack slot for the expression runtime as a pair: a data-type enum value and a set
 * of parameter flags such as pass-by-address, expression, variable-number and group-member.
 * CommonType picks the type two operands share by switching on the argument's type and looking up
 * the instance type in one of the CommonTypeWith tables, and the params overload folds that rule
 * across a list. IsConvertibleTo answers one-way conversion questions through the IsXConvertibleTo
 * tables, with Any accepted as a target before any table is consulted. Equality, hashing and Clone
 * use only the two fields, so two instances with the same type and flags are interchangeable.
 */
using System;

namespace FenteDor.Forms.Core.Code
{
    /// <summary>
    /// The UelStackItemInfo class covers a single memory location on the stack.
    /// It provides all the necessary data types and type conversion to cover
    /// the major operations performed in built in UEL functions and operators.
    /// </summary>

    public class UelStackItemInfo : ICloneable
    {
        /// <summary>
        /// The slot's data type; None after the parameterless constructor. Read and written through
        /// Value and compared by the equality operators.
        /// </summary>
        private UelStackDataTypes _value;
        /// <summary>
        /// Bit flags combined with | and tested with &amp; by the Is... properties and the
        /// Set...Flag methods; the first two constructors start it at PassByValue.
        /// </summary>
        private UelParameterAttributes _parameterAttributes;

        public UelStackItemInfo()
        {
            _value = UelStackDataTypes.None;
            _parameterAttributes = UelParameterAttributes.PassByValue;
        }

        public UelStackItemInfo( UelStackDataTypes newValue )
        {
            _value = newValue;
            _parameterAttributes = UelParameterAttributes.PassByValue;
        }

        public UelStackItemInfo( UelStackDataTypes newValue, UelParameterAttributes callConventions )
        {
            _value = newValue;
            _parameterAttributes = callConventions;
        }

        /// <summary>
        /// Copies the data type and flags declared on a parameter attribute; a null attribute
        /// throws ArgumentNullException instead of producing a default slot.
        /// </summary>
        public UelStackItemInfo( UelParameterInfoAttribute attribute )
        {
            if( attribute == null )
            {
                throw new ArgumentNullException( "attribute" );
            }

            _value = attribute.DataType;
            _parameterAttributes = attribute.Attributes;
        }

        /// <summary>
        /// Conversion table for a Boolean source: it may become Boolean or any of the four numeric
        /// types, while DateTime, String, Object and any other target give false.
        /// </summary>
        private static bool IsBooleanConvertibleTo( UelStackDataTypes toBaseType )
        {
            switch( toBaseType )
            {
                #region BOOLEAN

                case UelStackDataTypes.Boolean:
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                case UelStackDataTypes.Numeric:
                {
                    return true;
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return false;
        }

        /// <summary>
        /// Conversion table for a Decimal source: only Integer, Decimal and Numeric are accepted;
        /// Boolean and Double are rejected, so Decimal to Double fails even though Integer to
        /// Double succeeds.
        /// </summary>
        private static bool IsDecimalConvertibleTo( UelStackDataTypes toBaseType )
        {
            switch( toBaseType )
            {
                #region DECIMAL

                case UelStackDataTypes.Boolean:
                case UelStackDataTypes.Double:
                {
                    break; // Cannot convert this way
                }
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Decimal:
                case UelStackDataTypes.Numeric:
                {
                    return true;
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return false;
        }

        /// <summary>
        /// Conversion table for a Double source: Integer, Double and Numeric are accepted but
        /// Boolean and Decimal are not, so Double and Decimal do not convert into each other in
        /// either direction.
        /// </summary>
        private static bool IsDoubleConvertibleTo( UelStackDataTypes toBaseType )
        {
            switch( toBaseType )
            {
                #region DOUBLE

                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Numeric:
                {
                    return true;
                }
                case UelStackDataTypes.Boolean:
                case UelStackDataTypes.Decimal:
                {
                    break; // cannot convert this way 
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return false;
        }

        /// <summary>
        /// Conversion table for an Integer source: every numeric type is accepted but Boolean is
        /// not, while the Boolean table does accept Integer, so that conversion runs only one way.
        /// </summary>
        private static bool IsIntegerConvertibleTo( UelStackDataTypes toBaseType )
        {
            switch( toBaseType )
            {
                #region INT

                case UelStackDataTypes.Boolean:
                {
                    break; // Cannot convert this way
                }
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                case UelStackDataTypes.Numeric:
                {
                    return true;
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return false;
        }

        /// <summary>
        /// Numeric as a source follows the same table as Integer: all four numeric types, no
        /// Boolean and no non-numeric type.
        /// </summary>
        private static bool IsNumericConvertibleTo( UelStackDataTypes toBaseType )
        {
            switch( toBaseType )
            {
                #region NUMERIC

                case UelStackDataTypes.Boolean:
                {
                    break; // Cannot convert this way
                }
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                case UelStackDataTypes.Numeric:
                {
                    return true;
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return false;
        }

        /// <summary>
        /// Result type when one operand is Boolean: Boolean and the concrete numeric types keep
        /// their own type (Boolean with Integer gives Integer), Numeric widens to Double, and
        /// everything else gives None.
        /// </summary>
        private static UelStackDataTypes CommonTypeWithBoolean( UelStackDataTypes inType )
        {
            switch( inType )
            {
                #region BOOLEAN

                case UelStackDataTypes.Boolean:
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                {
                    return inType;
                }
                case UelStackDataTypes.Numeric:
                {
                    return UelStackDataTypes.Double;
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return UelStackDataTypes.None;
        }

        /// <summary>
        /// Result type when one operand is Decimal: Boolean and Integer are raised to Decimal,
        /// Double stays Double, Numeric becomes Double, and non-numeric types give None.
        /// </summary>
        private static UelStackDataTypes CommonTypeWithDecimal( UelStackDataTypes inType )
        {
            switch( inType )
            {
                #region DECIMAL

                case UelStackDataTypes.Boolean:
                case UelStackDataTypes.Integer:
                {
                    return UelStackDataTypes.Decimal;
                }
                case UelStackDataTypes.Numeric:
                {
                    return UelStackDataTypes.Double;
                }
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                {
                    return inType;
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return UelStackDataTypes.None;
        }

        /// <summary>
        /// Result type when one operand is Double: any Boolean or numeric partner yields Double;
        /// any other value reaches the final return and gives None.
        /// </summary>
        private static UelStackDataTypes CommonTypeWithDouble( UelStackDataTypes inType )
        {
            switch( inType )
            {
                #region DOUBLE

                case UelStackDataTypes.Boolean:
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                case UelStackDataTypes.Numeric:
                {
                    return UelStackDataTypes.Double;
                }

                #endregion
            }

            return UelStackDataTypes.None;
        }

        /// <summary>
        /// Result type when one operand is Integer: Boolean is raised to Integer, Double and
        /// Decimal win over Integer, Numeric becomes Double, and non-numeric types give None.
        /// </summary>
        private static UelStackDataTypes CommonTypeWithInteger( UelStackDataTypes inType )
        {
            switch( inType )
            {
                #region INT

                case UelStackDataTypes.Boolean:
                {
                    return UelStackDataTypes.Integer;
                }
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                {
                    return inType;
                }
                case UelStackDataTypes.Numeric:
                {
                    return UelStackDataTypes.Double;
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion
            }

            return UelStackDataTypes.None;
        }

        /// <summary>
        /// Numeric paired with any Boolean or numeric type resolves to Double, matching how every
        /// other table resolves a Numeric partner.
        /// </summary>
        private static UelStackDataTypes CommonTypeWithNumeric( UelStackDataTypes inType )
        {
            switch( inType )
            {
                #region NUMERIC

                case UelStackDataTypes.Boolean:
                case UelStackDataTypes.Integer:
                case UelStackDataTypes.Double:
                case UelStackDataTypes.Decimal:
                case UelStackDataTypes.Numeric:
                {
                    return UelStackDataTypes.Double;
                }

                #endregion
            }

            return UelStackDataTypes.None;
        }

        public UelStackDataTypes Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public UelParameterAttributes ParameterAttributes
        {
            get
            {
                return _parameterAttributes;
            }
            set
            {
                _parameterAttributes = value;
            }
        }

        public bool IsAddress
        {
            get
            {
                return( _parameterAttributes & UelParameterAttributes.PassByAddress )
                    == UelParameterAttributes.PassByAddress;
            }
        }

        /// <summary>
        /// The runtime may allow an expression type parameter.
        /// This means that the parameter is an expression, macro name, 
        /// function name, or disposition that returns a disposition [default]
        /// respectively. 
        /// This may be paired with a DataType of None, meaning any data type, 
        /// but it may be paired to optimize and restrict what the expression 
        /// or disposition supplies.
        /// </summary>
        public bool IsExpression
        {
            get
            {
                return( _parameterAttributes & UelParameterAttributes.Expression )
                    == UelParameterAttributes.Expression;
            }
        }

        public bool IsVariable
        {
            get
            {
                return( _parameterAttributes & UelParameterAttributes.VariableNumber )
                    == UelParameterAttributes.VariableNumber;
            }
        }

        /// <summary>
        /// Allow more than one parameter to be put into a group, meaning that
        /// the parameters must access some kind of enumerable collection. The
        /// Stack's Variable Number of Parameters functionality may be used when 
        /// IsGroup is true and/or when the IsGroupMember is true.
        /// </summary>
        public bool IsParameterGroupMember
        {
            get
            {
                return ( _parameterAttributes & UelParameterAttributes.GroupMember )
                    == UelParameterAttributes.GroupMember;
            }
        }

        /// <summary>
        /// True when the enum's integer value shares any bit with the mask 0x0000E; it reads the
        /// enum's numeric layout directly and does not consult the conversion or common-type
        /// tables.
        /// </summary>
        public bool IsNumeric
        {
            get
            {
                return( ( int )_value & 0x0000E ) > 0;
            }
        }

        /// <summary>
        /// Sets or clears only the PassByAddress bit and leaves every other flag as it was;
        /// SetExpressionFlag and SetVariableFlag below do the same for their own bits.
        /// </summary>
        public void SetAddressFlag( bool setFlag )
        {
            if( setFlag )
            {
                _parameterAttributes |= UelParameterAttributes.PassByAddress;
            }
            else
            {
                _parameterAttributes &= ~UelParameterAttributes.PassByAddress;
            }
        }

        public void SetExpressionFlag( bool setFlag )
        {
            if( setFlag )
            {
                _parameterAttributes |= UelParameterAttributes.Expression;
            }
            else
            {
                _parameterAttributes &= ~UelParameterAttributes.Expression;
            }
        }

        public void SetVariableFlag( bool setFlag )
        {
            if( setFlag )
            {
                _parameterAttributes |= UelParameterAttributes.VariableNumber;
            }
            else
            {
                _parameterAttributes &= ~UelParameterAttributes.VariableNumber;
            }
        }

        /// <summary>
        /// Finds the type this slot and inType can share. Equal types return at once; otherwise the
        /// switch is on inType and the instance value is looked up in that type's table. For
        /// example, an Integer slot asked about Decimal goes to CommonTypeWithDecimal(Integer) and
        /// returns Decimal. Pairs involving DateTime, String, Object or an unknown value give None
        /// unless both sides are equal.
        /// </summary>
        public UelStackDataTypes CommonType( UelStackDataTypes inType )
        {
            // inType is wrapped in a temporary item only to be read back as t; the new object
            // applies no conversion of its own.
            var inStackInfo = new UelStackItemInfo( inType );

            UelStackDataTypes t = inStackInfo._value;
            UelStackDataTypes u = _value;

            if( t == u )
            {
                return t;
            }

            switch( t )
            {
                #region BOOLEAN

                case UelStackDataTypes.Boolean:
                {
                    return CommonTypeWithBoolean( u );
                }

                #endregion

                #region NUMERIC

                case UelStackDataTypes.Numeric:
                {
                    return CommonTypeWithNumeric( u );
                }

                #endregion

                #region DECIMAL

                case UelStackDataTypes.Decimal:
                {
                    return CommonTypeWithDecimal( u );
                }

                #endregion

                #region DOUBLE

                case UelStackDataTypes.Double:
                {
                    return CommonTypeWithDouble( u );
                }

                #endregion

                #region INT

                case UelStackDataTypes.Integer:
                {
                    return CommonTypeWithInteger( u );
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    break;
                }

                #endregion

                #region ANY

                // Any as the argument passes the instance type through unchanged; an instance
                // holding Any with a numeric argument lands in a numeric table instead, which has
                // no Any case and returns None.
                case UelStackDataTypes.Any:
                {
                    return u;
                }

                #endregion

                #region DEFAULT - NULL

                default:
                {
                    break;
                }

                #endregion
            }

            return UelStackDataTypes.None;
        }

        /// <summary>
        /// Folds the pairwise rule over the list, starting from this slot's type; each step asks an
        /// item built from the next type for its common type with the running result. For example
        /// Integer with {Boolean, Decimal} gives Integer after Boolean, then Decimal. Once the
        /// running value is None every later step returns None, and an empty list returns the
        /// slot's own type.
        /// </summary>
        public UelStackDataTypes CommonType( params UelStackDataTypes[] inTypes )
        {
            UelStackDataTypes v = _value;

            for( int x = 0; x < inTypes.Length; x++ )
            {
                var inStackInfo = new UelStackItemInfo( inTypes[x] );

                v = inStackInfo.CommonType( v );
            }

            return v;
        }

        /// <summary>
        /// Checks whether a value of this slot's type may be converted to toType. Numeric and
        /// Boolean sources use their tables, DateTime, String and Object convert only to
        /// themselves, and None or any other source gives false.
        /// </summary>
        public bool IsConvertibleTo( UelStackDataTypes toType )
        {
            UelStackDataTypes t = _value;
            UelStackDataTypes u = toType;

            switch( u )
            {
                #region ANY

                case UelStackDataTypes.Any:
                {
                    return true;
                }

                #endregion
            }

            switch( t )
            {
                #region BOOLEAN

                case UelStackDataTypes.Boolean:
                {
                    return IsBooleanConvertibleTo( u );
                }

                #endregion

                #region NUMERIC

                case UelStackDataTypes.Numeric:
                {
                    return IsNumericConvertibleTo( u );
                }

                #endregion

                #region DECIMAL

                case UelStackDataTypes.Decimal:
                {
                    return IsDecimalConvertibleTo( u );
                }

                #endregion

                #region DOUBLE

                case UelStackDataTypes.Double:
                {
                    return IsDoubleConvertibleTo( u );
                }

                #endregion

                #region INT

                case UelStackDataTypes.Integer:
                {
                    return IsIntegerConvertibleTo( u );
                }

                #endregion

                #region NULL OR INVALID FOR CONVERSION

                case UelStackDataTypes.DateTime:
                case UelStackDataTypes.String:
                case UelStackDataTypes.Object:
                {
                    return t == u;
                }

                #endregion

                #region ANY

                case UelStackDataTypes.Any:
                {
                    return t == u;
                }

                #endregion

                #region DEFAULT - NULL

                default:
                {
                    break;
                }

                #endregion
            }

            return false;
        }

        /// <summary>
        /// Standard override
        /// </summary>
        public override bool Equals( object obj )
        {
            // Null or an object of a different runtime type gives false, so an instance of a
            // derived class never equals a base instance; otherwise the typed == compares type and
            // flags.
            return obj == null
                       ? false
                       : obj.GetType() != GetType()
                             ? false
                             : this == ( UelStackItemInfo )obj;
        }

        public bool Equals( UelStackItemInfo obj )
        {
            // Compares through the typed operator, so a null argument gives false rather than
            // throwing.
            return this == obj;
        }

        public override int GetHashCode()
        {
            // XOR of the two enum integers; items that compare equal have equal fields and
            // therefore equal hashes, though different pairs can collide.
            return( int )_value ^ ( int )_parameterAttributes;
        }

        /// <summary>
        /// Test for value equivalency
        /// </summary>
        public static bool operator ==( UelStackItemInfo x, UelStackItemInfo y )
        {
            // Reference equality also covers both sides being null, which counts as equal.
            if( ReferenceEquals( x, y ) )
            {
                return true;
            }

            if( ReferenceEquals( x, null ) || ReferenceEquals( y, null ) )
            {
                return false;
            }

            // Two distinct instances are equal exactly when the data type and the whole flag value
            // both match.
            return x._value == y._value && x._parameterAttributes == y._parameterAttributes;
        }

        /// <summary>
        /// Test for value equivalency
        /// </summary>
        public static bool operator ==( UelStackItemInfo x, object obj )
        {
            // A null left operand throws here instead of returning false as the typed overload
            // does; this null test itself binds to the typed overload, so it does not recurse.
            if( x == null )
            {
                throw new ArgumentNullException( "x" );
            }

            // The argument's static type is object, so Equals(object) runs and its runtime type
            // check makes an object of another type compare false.
            return x.Equals( obj );
        }

        /// <summary>
        /// Test for value equivalency
        /// </summary>
        public static bool operator !=( UelStackItemInfo x, UelStackItemInfo y )
        {
            return !( x == y );
        }

        /// <summary>
        /// Test for value equivalency
        /// </summary>
        public static bool operator !=( UelStackItemInfo x, object obj )
        {
            // As in the object == overload, a null left operand throws ArgumentNullException
            // instead of yielding a result.
            if( x == null )
            {
                throw new ArgumentNullException( "x" );
            }

            return !x.Equals( obj );
        }

        #region ICloneable Members

        public object Clone()
        {
            // Both fields are enums, so the copy shares nothing with the original and can be
            // changed independently.
            return new UelStackItemInfo( _value, _parameterAttributes );
        }

        #endregion
    }
}
