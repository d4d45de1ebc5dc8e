/*
 * Converts scalar values to text for visitors: each overload here turns its bool, number, date,
 * GUID or Empty input into a string and passes it to the string Visit overload, so a subclass only
 * has to handle strings.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using System;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions.BaseVisitors
{
    public abstract class RuntimeValueVisitorResolvedText<TContext, TValue, TResult> : RuntimeValueVisitorResolvedValue<TContext, TValue, TResult>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        public override TResult Visit(TContext context, bool value)
        {
            // Booleans become the upper-case words TRUE and FALSE, not the mixed-case form that
            // bool.ToString gives.
            return Visit(context, value ? "TRUE" : "FALSE");
        }

        public override TResult Visit(TContext context, decimal value)
        {
            // The parameterless ToString uses the current culture, so 1.5 may become "1,5" on some
            // machines; the int and double overloads below behave the same way.
            return Visit(context, value.ToString());
        }

        public override TResult Visit(TContext context, int value)
        {
            return Visit(context, value.ToString());
        }

        public override TResult Visit(TContext context, double value)
        {
            return Visit(context, value.ToString());
        }

        public override TResult Visit(TContext context, DateTime value)
        {
            // The round-trip "o" format keeps the date, the time to seven fractional digits and
            // the kind.
            return Visit(context, value.ToString("o"));
        }

        public override TResult Visit(TContext context, Guid value)
        {
            // "N" writes the 32 hex digits with no hyphens or braces.
            return Visit(context, value.ToString("N"));
        }

        public override TResult VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            switch (specialType)
            {
                // Empty becomes the empty string, and every other special type goes to the base
                // visitor.
                case VariantTypeNum.Empty:
                    return Visit(context, string.Empty);
                default:
                    return base.VisitSpecial(context, specialType);
            }
        }
    }
}
