namespace FenteDor.Diagnostics.Core
{
    /// Represents a condition with logic that defines if it should be evaluated.
    public abstract class Condition<T>
    {
        /// Evaluates a condition.
        /// 
        /// 
        /// A boolean value(true or false) indicating if the condition should be evaluated or not.
        /// 
        public abstract bool Evaluate(T context);
    }
}
