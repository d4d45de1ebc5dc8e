/*
 * Builds slice objects from slice text or from values, and applies a slice to text. ParseSimple
 * reads a single index, a range with an optional stride, or a bracketed index list. The Create
 * overloads build the matching slice class directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;


namespace Sollavo.Runtime.Forms.Functions
{
    public static class Slice
    {
        /// <summary>
        /// "3" is one index, "2..-1" is a range with stride 1 and "1..10..2" is a range with stride
        /// 2. A stride cannot be negative or appear without an end.
        /// </summary>
        private static readonly Regex _sliceRange = new Regex(@"^(-?\d+)(?:\.\.(-?\d+)(?:\.\.(\d+))?)?$");
        /// <summary>
        /// Accepts "[1,-2,3]" only without spaces; an empty "[]" does not match.
        /// </summary>
        private static readonly Regex _sliceSet = new Regex(@"^\[(-?\d+)(?:,(-?\d+))*\]$");


        public static string SliceText(IRuntimeFunctionContext<CalcValue> context, ISlice<CalcValue> slice, string text)
        {
            bool gotError = false;
            // Slicing is done by SlicerVisitor and the result is turned into a string; the
            // conversion's error flag stays local to this method.
            return ValueProxy<CalcValue>.Proxy.ConvertToString(SlicerVisitor<CalcValue>.Slice(context, slice, text), ref gotError);
        }

        public static ISlice<TValue> ParseSimple<TValue>(string slice)
            where TValue : class
        {
            Match match = _sliceRange.Match(slice);
            if (match.Success)
            {
                string start = match.Groups[1].Value;
                string end = match.Groups[2].Value;
                string stride = match.Groups[3].Value;
                if (!String.IsNullOrEmpty(stride))
                {
                    return new RangeSlice<TValue>(int.Parse(start), int.Parse(end), int.Parse(stride));
                }
                else if (!String.IsNullOrEmpty(end))
                {
                    return new RangeSlice<TValue>(int.Parse(start), int.Parse(end), 1);
                }
                else
                {
                    return new SimpleSlice<TValue>(int.Parse(start));
                }
            }
            else
            {
                match = _sliceSet.Match(slice);
                if (match.Success)
                {
                    // Group 1 holds the first number and group 2 one capture for each further
                    // number, so concatenating keeps the written order. Parsing is deferred and
                    // runs each time the slice enumerates its indices.
                    var captures = match.Groups[1].Captures.Cast<Capture>()
                        .Concat(match.Groups[2].Captures.Cast<Capture>()).Select(c => int.Parse(c.Value));
                    return new SimpleSetSlice<TValue>(captures);
                }
            }

            // Text that matches neither form gives null, so callers must check the result before
            // using it.
            return null;
        }

        public static ISlice<TValue> Create<TValue>(int idx)
            where TValue : class =>
            new SimpleSlice<TValue>(idx);

        public static ISlice<TValue> Create<TValue>(int start, int end, int stride = 1)
            where TValue : class =>
            new RangeSlice<TValue>(start, end, stride);

        public static ISlice<TValue> Create<TValue>(IEnumerable<TValue> indexSet)
            where TValue : class =>
            new SetSlice<TValue>(indexSet);

        public static ISlice<TValue> Create<TValue>(IEnumerable<int> indexSet)
            where TValue : class =>
            new SimpleSetSlice<TValue>(indexSet);

        public static ISlice<TValue> CreateLambda<TValue>(bool returnSingleValue, TValue lambda)
            where TValue : class =>
            new LambdaSlice<TValue>(returnSingleValue, lambda);
    }
}
