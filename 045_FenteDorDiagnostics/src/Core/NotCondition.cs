using System;
using System.Collections.Generic;

namespace FenteDor.Diagnostics.Core
{
    ///Represents a wrapper of condition that negates the result of the condition's evaluation.
    public class NotCondition<T> : Condition<T>
    {
        private readonly Condition<T> _expression;

        /// Represents an object expression.
        /// <seealso cref="Condition{T}"/>
        public NotCondition(Condition<T> expression)
        {
            // A missing inner condition is rejected here, so Evaluate can call it without
            // checking.
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }
            _expression = expression;
        }

        /// Negates the result of evaluation of the wrapped condition.
        /// <seealso cref="Condition{T}"/>
        /// 
        /// True if the condition evaluates to false or false if the condition evaluates to true.
        /// 
        /// 
        /// Diagnostic context object.
        /// 
        /// context
        public override bool Evaluate(T context)
        {
            // Unlike the And and Or conditions, this rejects a null context itself. For a value
            // type T the default value is rejected too.
            if (EqualityComparer<T>.Default.Equals(context, default(T)))
            {
                throw new ArgumentNullException("context");
            }
            return !_expression.Evaluate(context);
        }
    }
}
