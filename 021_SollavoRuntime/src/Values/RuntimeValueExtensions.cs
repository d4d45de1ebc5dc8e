/*
 * Converts a runtime value by running the given visitor on it with a context and returning the
 * visitor's result.
 */
using StringExtensions = System.StringExtensions;

namespace Sollavo.Runtime.Values
{
    public static class RuntimeValueExtensions
    {
        public static T ConvertTo<TContext, T>(this RuntimeValue value, TContext context, IRuntimeVariantVisitor<TContext, T> converter)
        {
            return value.Accept(context, converter);
        }
    }
}
