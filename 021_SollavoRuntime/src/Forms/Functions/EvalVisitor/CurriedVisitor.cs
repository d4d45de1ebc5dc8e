/*
 * Turns runtime function arguments into a result one value at a time. Each visitor takes a single
 * argument through a typed Visit overload and returns the visitor that should take the next one.
 * The Call extensions pass arguments through RuntimeValueProxy's Accept in order and hand each
 * returned visitor on to the next call. Chaining visitors, such as CurryDouble, CurryText,
 * CurryTextInt and the left-operand visitor, store what they receive in a downstream visitor and
 * give control to it. Accumulating visitors, such as the sum and the concatenation, return
 * themselves. An error argument switches the chain to a shared fixed visitor that ignores the
 * remaining arguments and yields that error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sollavo.Core;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
    using Sollavo.Runtime.Forms.Functions.BaseVisitors;

    /// <summary>
    /// Static members of a generic type exist once per set of type arguments, so each closed
    /// TContext/TValue pair gets its own fixed error visitor for every error kind.
    /// </summary>
    public static class CurriedVisitor<TContext, TValue> 
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorInvalidValue { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorInvalidReference { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorInvalidName { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorNull { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorDivideByZero { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorNotImplemented { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorParseError { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorInvalidNumber { get; private set;} 
        public static CurriedVisitorFixed<TContext, TValue> RuntimeErrorNaN { get; private set;} 

        /// <summary>
        /// Runs once per closed generic type, before the first access. It wraps each
        /// RuntimeValueProxy error value in a fixed visitor. Every evaluation shares these
        /// instances, which is why CurriedVisitorFixed.Duplicate can return itself.
        /// </summary>
        static CurriedVisitor()
        {
            CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidValue = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue);
            CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidReference = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorInvalidReference);
            CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidName = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorInvalidName);
            CurriedVisitor<TContext, TValue>.RuntimeErrorNull = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNull);
            CurriedVisitor<TContext, TValue>.RuntimeErrorDivideByZero = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorDivideByZero);
            CurriedVisitor<TContext, TValue>.RuntimeErrorNotImplemented = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented);
            CurriedVisitor<TContext, TValue>.RuntimeErrorParseError = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorParseError);
            CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidNumber = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber);
            CurriedVisitor<TContext, TValue>.RuntimeErrorNaN = new CurriedVisitorFixed<TContext, TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNaN);
        }

        /// <summary>
        /// Maps an error kind to its shared fixed visitor. Any value outside the nine listed kinds
        /// throws ArgumentOutOfRangeException instead of producing a visitor.
        /// </summary>
        public static ICurriedVisitor<TContext, TValue> GetRuntimeErrorVisitor(CalcValueError error)
        {
            switch (error)
            {
                case CalcValueError.InvalidName:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidName;
                case CalcValueError.InvalidReference:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidReference;
                case CalcValueError.InvalidValue:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidValue;
                case CalcValueError.Null:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorNull;
                case CalcValueError.DivideByZero:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorDivideByZero;
                case CalcValueError.NotImplemented:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorNotImplemented;
                case CalcValueError.ParseError:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorParseError;
                case CalcValueError.InvalidNumber:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorInvalidNumber;
                case CalcValueError.NaN:
                    return CurriedVisitor<TContext, TValue>.RuntimeErrorNaN;
                default:
                    throw new ArgumentOutOfRangeException("error");
            }
        }

    }

    /// <summary>
    /// Base for visitors that compute a result. When an error value arrives, it swaps the current
    /// visitor for the matching fixed error visitor. That visitor returns itself for every later
    /// value, so GetResult yields the error. Subclasses must supply GetResult and Duplicate.
    /// </summary>
    public abstract class CurriedVisitorBase<TContext, TValue> : RuntimeValueVisitorBase<TContext, TValue, ICurriedVisitor<TContext, TValue>>, ICurriedVisitor<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        public abstract TValue GetResult(TContext context);
        public abstract ICurriedVisitor<TContext, TValue> Duplicate();

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, CalcValueError value)
        {
            return CurriedVisitor<TContext, TValue>.GetRuntimeErrorVisitor(value);
        }

        /// <summary>
        /// Does nothing by default. The overrides shown do their own setup first and call base.Init
        /// last.
        /// </summary>
        public virtual void Init(){}
    }

    /// <summary>
    /// Takes the left operand of a binary operation, converts it to double and writes it into
    /// NextVisitor. It then returns NextVisitor, so the right operand goes there. NextVisitor must
    /// be set before any Visit call, or writing its Value throws NullReferenceException.
    /// </summary>
    internal class CurriedVisitorBinaryOpLeftValue<TContext, TValue> : CurriedVisitorResolvedValue<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        public ICurriedVisitorWithValue<TContext, TValue, double> NextVisitor { get; set; }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, bool value)
        {
            // A boolean becomes 1.0 for true and 0.0 for false.
            NextVisitor.Value = value ? 1d : 0d;
            return NextVisitor;
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, decimal value)
        {
            // Decimal is cast to double, so digits beyond double precision are lost.
            NextVisitor.Value = (double)value;
            return NextVisitor;
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, int value)
        {
            NextVisitor.Value = value;
            return NextVisitor;
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, double value)
        {
            NextVisitor.Value = value;
            return NextVisitor;
        }

        public override TValue GetResult(TContext context)
        {
            // The result always comes from NextVisitor, so asking this visitor always throws, for
            // example when evaluation stops before any operand arrives.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The copy gets its own duplicate of NextVisitor, so writing a value through one copy
        /// does not change what the other one sees.
        /// </summary>
        public override ICurriedVisitor<TContext, TValue> Duplicate()
        {
            return new CurriedVisitorBinaryOpLeftValue<TContext, TValue>
                {
                    NextVisitor = NextVisitor == null ? null : (ICurriedVisitorWithValue<TContext, TValue, double>) NextVisitor.Duplicate()
                };

        }
    }

    /// <summary>
    /// Joins string arguments. Unless Delimiter was set beforehand, the first string received
    /// becomes the delimiter. Every later string is appended, with the delimiter placed between
    /// parts.
    /// </summary>
    public class CurriedVisitorConcat<TContext, TValue>
        : CurriedVisitorResolvedText<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        public bool HasDelimiter { get; set; }

        public CurriedVisitorConcat()
        {
            _value = new StringBuilder();
        }

        private string _delimiter;
        private StringBuilder _value;

        public string Delimiter
        {
            get { return _delimiter; }
            set
            {
                _delimiter = value;
                // Assigning through this property marks the delimiter as present, even when the
                // value is null. The next string is then treated as text rather than as the
                // delimiter.
                HasDelimiter = true;
            }
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, string value)
        {
            // Trace with no preset delimiter and inputs ",", "a", "b": "," becomes the delimiter,
            // "a" goes into the empty builder, and "b" is appended after "," to give "a,b".
            if (!HasDelimiter)
            {
                Delimiter = value;
            }
            else if (_value.Length > 0)
            {
                // The delimiter is skipped while the builder is empty, so an empty first part
                // leaves no leading delimiter. For example, "" followed by "b" gives "b".
                _value.Append(Delimiter);
                _value.Append(value);
            }
            else
            {
                _value.Append(value);
            }

            return this;
        }

        public string Value 
        { 
            get { return _value.ToString(); } 
            // Replaces the builder with one seeded from the given text, and later strings are
            // appended after it with the delimiter.
            set { _value = new StringBuilder(value); } 
        }

        public override TValue GetResult(TContext context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(Value);
        }

        /// <summary>
        /// The copy gets its own StringBuilder with the same text, so appending through one copy
        /// does not change the other. HasDelimiter is copied along with the delimiter.
        /// </summary>
        public override ICurriedVisitor<TContext, TValue> Duplicate()
        {
            return new CurriedVisitorConcat<TContext, TValue>()
            {
                _delimiter = _delimiter, 
                HasDelimiter = HasDelimiter,
                _value = new StringBuilder(_value.ToString())
            };
        }

    }

    public static class CurriedVisitorExtensions
    {
        /// <summary>
        /// Only the first numberOfArguments items are read, so extra items are never enumerated.
        /// Aggregate starts from the given visitor and passes the visitor returned by each Accept
        /// into the next. An empty sequence, a zero count or a negative count returns the visitor
        /// unchanged. Stateful visitors change in place here, so a visitor meant for reuse should
        /// be copied with Duplicate first.
        /// </summary>
        public static ICurriedVisitor<TContext, TValue> Call<TContext, TValue>(this ICurriedVisitor<TContext, TValue> visitor, TContext context, IEnumerable<TValue> arguments, int numberOfArguments)
            where TContext : IRuntimeValueContext<TValue> 
            where TValue : class
        {
            return arguments
                .Take(numberOfArguments)
                .Aggregate(visitor, (current, arg) => RuntimeValueProxy<TValue>.Proxy.Accept(context, arg, current));
        }

        public static ICurriedVisitor<TContext, TValue> Call<TContext, TValue>(this ICurriedVisitor<TContext, TValue> visitor, TContext context, TValue arg1) 
            where TContext : IRuntimeValueContext<TValue> 
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.Accept(context, arg1, visitor);
        }

        public static ICurriedVisitor<TContext, TValue> Call<TContext, TValue>(this ICurriedVisitor<TContext, TValue> visitor, TContext context, TValue arg1, TValue arg2) 
            where TContext : IRuntimeValueContext<TValue> 
            where TValue : class
        {
            // The innermost Accept runs first. arg1 reaches the given visitor, and arg2 reaches
            // whatever visitor that call returned. The three- and four-argument overloads nest the
            // same way.
            return RuntimeValueProxy<TValue>.Proxy.Accept(context, arg2,  RuntimeValueProxy<TValue>.Proxy.Accept(context, arg1, visitor));
        }

        public static ICurriedVisitor<TContext, TValue> Call<TContext, TValue>(this ICurriedVisitor<TContext, TValue> visitor, TContext context, TValue arg1, TValue arg2, TValue arg3) 
            where TContext : IRuntimeValueContext<TValue> 
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.Accept(context, arg3,  RuntimeValueProxy<TValue>.Proxy.Accept(context, arg2,  RuntimeValueProxy<TValue>.Proxy.Accept(context, arg1, visitor)));
        }

        public static ICurriedVisitor<TContext, TValue> Call<TContext, TValue>(this ICurriedVisitor<TContext, TValue> visitor, TContext context, TValue arg1, TValue arg2, TValue arg3, TValue arg4) 
            where TContext : IRuntimeValueContext<TValue> 
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.Accept(context, arg4, RuntimeValueProxy<TValue>.Proxy.Accept(context, arg3,  RuntimeValueProxy<TValue>.Proxy.Accept(context, arg2, RuntimeValueProxy<TValue>.Proxy.Accept(context, arg1, visitor))));
        }

    }

    /// <summary>
    /// Ignores every value it is given and always returns itself, so once reached it absorbs all
    /// remaining arguments. GetResult returns the value passed to the constructor.
    /// </summary>
    public class CurriedVisitorFixed<TContext, TValue> : ICurriedVisitor<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        private readonly TValue _result;

        public CurriedVisitorFixed(TValue result)
        {
            _result = result;
        }

        public virtual ICurriedVisitor<TContext, TValue> VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, double value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, int value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, string value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, bool value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, Guid value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, DateTime value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, EnhancedValue<TValue> value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, AppDefinedValue<TValue> value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, IEnumerable<TValue> valueList)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, byte[] value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, decimal value)
        {
            return this;
        }

        /// <summary>
        /// A further error argument still keeps the first error as the result, because this visitor
        /// returns itself here too.
        /// </summary>
        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, CalcValueError value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, IReference value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> Visit(TContext context, RuntimeLambda<TValue> value)
        {
            return this;
        }

        public virtual ICurriedVisitor<TContext, TValue> VisitReflected(TContext context, TValue value)
        {
            return this;
        }

        public void Init()
        {
        }

        public virtual TValue GetResult(TContext context)
        {
            return _result;
        }

        /// <summary>
        /// Its only field is readonly, so one instance can be shared instead of copied.
        /// </summary>
        public ICurriedVisitor<TContext, TValue> Duplicate()
        {
            return this;
        }
    }

    /// <summary>
    /// Takes a leading substring. The string arrives in Value through the ICurriedVisitorWithValue
    /// interface, for example from a CurryText ahead of it, and an optional int argument sets how
    /// many characters to keep.
    /// </summary>
    public class CurriedVisitorFuncLeft<TContext, TValue>
        : CurriedVisitorResolvedInt<TContext, TValue>, ICurriedVisitorWithValue<TContext, TValue, string>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        public string Value { get; set; }

        public int Count { get; set; }

        public override void Init()
        {
            // Count starts at 1, so when no count argument arrives one character is kept; "hello"
            // gives "h".
            Count = 1;
            base.Init();
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, int value)
        {
            Count = value;
            return this;
        }

        public override TValue GetResult(TContext context)
        {
            // Count is capped at the length: "hello" with 3 gives "hel", and with 10 gives
            // "hello". A negative Count makes Substring throw ArgumentOutOfRangeException, and a
            // null Value throws NullReferenceException.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(Value.Substring(0, Math.Min(Count, Value.Length)));
        }

        public override ICurriedVisitor<TContext, TValue> Duplicate()
        {
            return new CurriedVisitorFuncLeft<TContext, TValue>
                {
                    Count = Count,
                    Value = Value
                };
        }
    }
    
    /// <summary>
    /// Same inputs and default count as the left variant, but takes characters from the end.
    /// </summary>
    internal class CurriedVisitorFuncRight<TContext, TValue>
        : CurriedVisitorFuncLeft<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        public override TValue GetResult(TContext context)
        {
            // For "hello" with Count 3, the start index is 5 - 3 = 2, giving "llo". A Count above
            // the length is capped, so the whole string is returned.
            int count = Math.Min(Count, Value.Length);
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(Value.Substring(Value.Length - count, count));
        }

        public override ICurriedVisitor<TContext, TValue> Duplicate()
        {
            // Overridden so the copy stays a right-substring visitor; the inherited version would
            // create a left-substring one.
            return new CurriedVisitorFuncRight<TContext, TValue>
                {
                    Count = Count,
                    Value = Value
                };
        }
    }

    public abstract class CurriedVisitorResolvedRange<TContext, TValue> 
        : CurriedVisitorResolvedBase<TContext, TValue>
        where TContext : class, IRuntimeValueContext<TValue> 
        where TValue : class
    {
    }

    /// <summary>
    /// Adds numeric arguments into Value, starting from 0 unless Value was set beforehand. Every
    /// visit returns this visitor, so all arguments land in one total. For example, 2, true and 1.5
    /// sum to 4.5.
    /// </summary>
    public class CurriedVisitorSum<TContext, TValue>
        : CurriedVisitorResolvedValue<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        public double Value { get; set; }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, bool value)
        {
            Value += value ? 1 : 0;
            return this;
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, decimal value)
        {
            Value += (double) value;
            return this;
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, int value)
        {
            Value += value;
            return this;
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, double value)
        {
            Value += value;
            return this;
        }

        public override TValue GetResult(TContext context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(Value);
        }

        public override ICurriedVisitor<TContext, TValue> Duplicate() 
        {
            return new CurriedVisitorSum<TContext, TValue>
            {
                Value = Value
            };
        }
    }

    /// <summary>
    /// Takes one double argument, writes it into the downstream visitor and hands control to it, so
    /// later arguments go there. GetResult delegates downstream, which means asking either link
    /// gives the same result.
    /// </summary>
    public class CurryDouble<TContext, TValue>
        : CurriedVisitorResolvedDouble<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        private readonly ICurriedVisitorWithValue<TContext, TValue, Double> _nextVisitor;

        public CurryDouble(ICurriedVisitorWithValue<TContext, TValue, Double> nextVisitor)
        {
            _nextVisitor = nextVisitor;
        }

        /// <summary>
        /// Prepares the downstream visitor before this visitor's own base setup, so Init on the
        /// head of a chain reaches every link.
        /// </summary>
        public override void Init()
        {
            _nextVisitor.Init();
            base.Init();
        }
        
        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, double value)
        {
            _nextVisitor.Value = value;
            return _nextVisitor;
        }

        public override TValue GetResult(TContext context)
        {
            return _nextVisitor.GetResult(context);
        }

        public override ICurriedVisitor<TContext, TValue> Duplicate()
        {
            return new CurryDouble<TContext, TValue>((ICurriedVisitorWithValue<TContext, TValue, Double>) _nextVisitor.Duplicate());
        }

        /// <summary>
        /// Any error kind arriving in place of the number is reported as InvalidValue instead;
        /// DivideByZero, for example, becomes InvalidValue.
        /// </summary>
        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, CalcValueError value)
        {
            return base.Visit(context, CalcValueError.InvalidValue);
        }
    }

    /// <summary>
    /// String counterpart of CurryDouble: a string argument is stored in the downstream visitor's
    /// Value, and control moves to it.
    /// </summary>
    public class CurryText<TContext, TValue>
        : CurriedVisitorResolvedText<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        private readonly ICurriedVisitorWithValue<TContext, TValue, string> _nextVisitor;

        public CurryText(ICurriedVisitorWithValue<TContext, TValue, string> nextVisitor)
        {
            _nextVisitor = nextVisitor;
        }

        public override void Init()
        {
            _nextVisitor.Init();
            base.Init();
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, string value)
        {
            _nextVisitor.Value = value;
            return _nextVisitor;
        }

        public override TValue GetResult(TContext context)
        {
            return _nextVisitor.GetResult(context);
        }

        public override ICurriedVisitor<TContext, TValue> Duplicate()
        {
            return new CurryText<TContext, TValue>((ICurriedVisitorWithValue<TContext, TValue, string>) _nextVisitor.Duplicate());
        }
    }

    /// <summary>
    /// Middle link whose Value string is set from upstream. When an int arrives, it passes the
    /// string and int downstream as one tuple and hands control there.
    /// </summary>
    public class CurryTextInt<TContext, TValue>
        : CurriedVisitorResolvedInt<TContext, TValue>, ICurriedVisitorWithValue<TContext, TValue, string>
        where TContext : IRuntimeValueContext<TValue> 
        where TValue : class
    {
        private readonly ICurriedVisitorWithValue<TContext, TValue, Tuple<string, int>> _nextVisitor;

        public CurryTextInt(ICurriedVisitorWithValue<TContext, TValue, Tuple<string, int>> nextVisitor)
        {
            _nextVisitor = nextVisitor;
        }

        public override void Init()
        {
            _nextVisitor.Init();
            base.Init();
        }

        public string Value { get; set; }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, int value)
        {
            _nextVisitor.Value = Tuple.Create(Value, value);
            return _nextVisitor;
        }

        public override TValue GetResult(TContext context)
        {
            // When no int argument arrived, the tuple is rebuilt from the current string and the
            // int already held downstream. The downstream Value must therefore already hold a
            // tuple, or reading Item2 throws.
            _nextVisitor.Value = Tuple.Create(Value, _nextVisitor.Value.Item2);
            return _nextVisitor.GetResult(context);
        }

        public override ICurriedVisitor<TContext, TValue> Duplicate()
        {
            return new CurryTextInt<TContext, TValue>((ICurriedVisitorWithValue<TContext, TValue, Tuple<string, int>>) _nextVisitor.Duplicate());
        }
    }


}
