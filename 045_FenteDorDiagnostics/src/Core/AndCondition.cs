using System;

namespace FenteDor.Diagnostics.Core
{
    /// Represents a group of conditions evaluated using logical AND.
    public class AndCondition<T> : Condition<T>
    {
        /// <summary>
        /// The array is kept by reference, so later changes to its elements by the caller change
        /// this condition.
        /// </summary>
        private readonly Condition<T>[] _expressions;

        /// Initializes new instance of AndCondition class with conditions specified by the collection of child conditions.
        /// 
        /// Collection of child conditions. This collection must contain at least one condition.
        /// 
        /// Must have at least one condition
        /// or
        /// expressions
        /// </exception>
        public AndCondition(params Condition<T>[] expressions)
        {
            if (expressions == null)
            {
                throw new ArgumentNullException("expressions");
            }
            // An empty list is rejected rather than being allowed to evaluate to true.
            if (expressions.Length == 0)
            {
                throw new ArgumentException("Must have at least one condition", "expressions");
            }
            _expressions = expressions;
        }

        /// Returns the result of evaluation of the composite condition expression.
        /// <seealso cref="Condition{T}"/>
        /// 
        /// true if all of the child conditions evaluate to true, false otherwise.
        public override bool Evaluate(T context)
        {
            // Starting at true makes the result the AND of all children.
            bool result = true;

            // Children are evaluated in array order. Evaluation stops at the first false, so later
            // children are never run.
            foreach (Condition<T> condition in _expressions)
            {
                result = result && condition.Evaluate(context);
                if (!result)
                {
                    break;
                }
            }
            return result;
        }
    }
}
