using System.Collections.Generic;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// Visitors that turn a runtime value into a plain .NET value.
    /// </summary>
    public static class RuntimeValueConverters
    {
        /// <summary>
        /// The value as a simple object: the number, text, flag, date, id, bytes, error, reference
        /// or lambda it holds; an enhanced or app-defined value gives its inner value, a list the
        /// array of its items' objects, and an empty or unset value the empty string.
        /// </summary>
        public static readonly IRuntimeVariantVisitor<UnusedType, object> SimpleObjectConverter = new SimpleObjectVisitor();

        private class SimpleObjectVisitor : IRuntimeVariantVisitor<UnusedType, object>
        {
            public object VisitSpecial(UnusedType context, VariantTypeNum specialType) { return string.Empty; }
            public object Visit(UnusedType context, double value) { return value; }
            public object Visit(UnusedType context, int value) { return value; }
            public object Visit(UnusedType context, string value) { return value; }
            public object Visit(UnusedType context, bool value) { return value; }
            public object Visit(UnusedType context, Guid value) { return value; }
            public object Visit(UnusedType context, DateTime value) { return value; }
            public object Visit(UnusedType context, EnhancedValue<RuntimeValue> value) { return value.Value.Accept(context, this); }
            public object Visit(UnusedType context, AppDefinedValue<RuntimeValue> value) { return value.Value.Accept(context, this); }
            public object Visit(UnusedType context, IEnumerable<RuntimeValue> valueList) { return valueList.Select(v => v.Accept(context, this)).ToArray(); }
            public object Visit(UnusedType context, byte[] value) { return value; }
            public object Visit(UnusedType context, decimal value) { return value; }
            public object Visit(UnusedType context, CalcValueError value) { return value; }
            public object Visit(UnusedType context, IReference value) { return value; }
            public object Visit(UnusedType context, RuntimeLambda<RuntimeValue> value) { return value; }
        }
    }
}
