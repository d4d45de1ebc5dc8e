using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using NLog;
using Sollavo.Core.Collections;

namespace Sollavo.Core.Diagnostics
{
    /// <summary>
    /// Hands out the NLog loggers the forms runtime writes to (ILog is NLog's Logger, as in the
    /// ETL parts). Internal, so that it does not stand in the way of their own LogFactory alias.
    /// </summary>
    internal static class LogFactory
    {
        public static ILog Create<T>()
        {
            return Create(typeof(T));
        }

        public static ILog Create(Type type)
        {
            return LogManager.GetLogger(type.FullName);
        }

        /// <summary>
        /// The logger named after the class that calls this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILog GetCurrentClassLogger()
        {
            return Create(new StackFrame(1, false).GetMethod().DeclaringType);
        }
    }

    internal static class LoggedItemProviderExtensions
    {
        /// <summary>
        /// Compares two item providers item by item (see ItemProviderExtensions) and logs where they
        /// differ.
        /// </summary>
        public static int CompareItemProviderTo<TKey, TLeft, TRight>(this IItemProvider<TKey, TLeft> left,
            IItemProvider<TKey, TRight> right, Func<TLeft, TRight, int> compareItems, ILog log)
            where TLeft : class, IIdentifiable<TKey>
            where TRight : class, IIdentifiable<TKey>
            where TKey : IComparable<TKey>, IEquatable<TKey>
        {
            int result = left.CompareItemProviderTo(right, compareItems);
            if (result != 0)
                log.Trace("Item providers differ: {0} against {1} items", left.Count, right.Count);
            return result;
        }
    }
}
