using System;

namespace FenteDor.Diagnostics.Core
{
    /// Represents a group of conditions evaluated using logical OR.
    public class OrCondition<T> : Condition<T>
    {
        /// <summary>
        /// The array is kept by reference, so later changes to its elements by the caller change
        /// this condition.
        /// </summary>
        private readonly Condition<T>[] _expressions;

        /// Initializes new instance of OrCondition class with conditions specified by the collection of child conditions.
        /// 
        /// Collection of child conditions. This collection must contain at least one condition.
        /// 
        /// Must have at least one condition
        /// or
        /// expressions
        /// </exception>
        public OrCondition(params Condition<T>[] expressions)
        {
            if (expressions == null)
            {
                throw new ArgumentNullException("expressions");
            }
            // An empty list is rejected rather than being allowed to evaluate to false.
            if (expressions.Length == 0)
            {
                throw new ArgumentException("Must have at least one condition", "expressions");
            }
            _expressions = expressions;
        }

        /// Returns the result of evaluation of the composite condition expression.
        /// <seealso cref="Condition{T}"/>
        /// 
        /// true if at least one of the child conditions evaluate to true, false otherwise.
        public override bool Evaluate(T context)
        {
            // Starting at false makes the result the OR of all children.
            bool result = false;

            // Children are evaluated in array order. Evaluation stops at the first true, so later
            // children are never run.
            foreach (Condition<T> condition in _expressions)
            {
                result = result || condition.Evaluate(context);
                if (result)
                {
                    break;
                }
            }
            return result;
        }
    }
}
