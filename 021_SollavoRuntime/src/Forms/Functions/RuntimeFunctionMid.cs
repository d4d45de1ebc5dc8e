/*
 * Implements MID with three arguments: text, start position and character count. The constructor
 * wires a chain in which a text step feeds a text-and-integer step that hands on to this instance.
 * Visiting the count stores it in Count, while Value holds the text and start position through the
 * with-value interface. GetResult cuts the substring using a one-based start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(31)]
    public class RuntimeFunctionMid<TValue> : CurriedVisitorResolvedInt<IRuntimeFunctionContext<TValue>, TValue>, IRuntimeFunction<TValue>, 
        ICurriedVisitorWithValue<IRuntimeFunctionContext<TValue>, TValue, Tuple<string, int>>
        where TValue : class
    {
        private ICurriedVisitor<IRuntimeFunctionContext<TValue>, TValue> _visitor;
        public int Count { get; set; }

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 3)
            {
                context.LogError("wrong number of arguments to function MID");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, arguments[0], arguments[1], arguments[2]);
        }

        public Tuple<string, int> Value { get; set; }

        public RuntimeFunctionMid()
        {
            _visitor = new CurryText<IRuntimeFunctionContext<TValue>, TValue>(new CurryTextInt<IRuntimeFunctionContext<TValue>, TValue>(this));
        }

        public override void Init()
        {
            // Defaults are count 1, empty text and start 1, so unset parts behave like
            // MID("",1,1).
            Count = 1;
            Value = Tuple.Create(string.Empty, 1);
            base.Init();
        }


        public override ICurriedVisitor<IRuntimeFunctionContext<TValue>, TValue> Visit(IRuntimeFunctionContext<TValue> context, int value)
        {
            Count = value;
            return this;
        }

        public override TValue GetResult(IRuntimeFunctionContext<TValue> context)
        {
            var str = Value.Item1;
            // Start is one-based in the formula. For text "abcdef", start 3 and count 2, start
            // becomes 2 and len is min(6-2, 2) = 2, giving "cd".
            var start = Value.Item2 - 1;
            var len = Math.Min(str.Length - start, Count);
            // A formula start of zero or below makes start negative and yields the invalid-value
            // error.
            if (start < 0)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // A start beyond the text, or a count below one, makes len less than one and gives the
            // empty string; for "abc" with start 5, len is min(3-4, count) = -1.
            if (len < 1)
            {
                return ValueProxy<TValue>.EmptyString;
            }

            return RuntimeValueProxy<TValue>.Proxy.CreateValue(Value.Item1.Substring(start, len));
        }

        public override ICurriedVisitor<IRuntimeFunctionContext<TValue>, TValue> Duplicate()
        {
            return new RuntimeFunctionMid<TValue>
            {
                Count = Count,
                Value = Value
            };
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue text, TValue start_position, TValue num_chars)
        {
            _visitor.Init();
            return _visitor.Call(context, text, start_position, num_chars).GetResult(context);
        }
    }
}
