/*
 * Gives Result<T> the query methods C# needs for from, select and where. The single-function
 * SelectMany is the core: it runs the next step only on success and passes a failure through
 * untouched. Select maps a value by composing the function with Result.Success, and the
 * two-function SelectMany nests binds to pair each value with the inner result.
 */
using Sollavo.Core;

namespace System.Linq {
    public static class ResultMonad {
        public static Func<T1, T3> Compose<T1, T2, T3>(this Func<T1, T2> func1, Func<T2, T3> func2) {
            return x => func2(func1(x));
        }

        public static Result<T> Where<T>(this Result<T> result, Func<T, bool> function) {
            var preserve = result.Match(
                success => function(success),
                fail => false
            );
            // An incoming failure also lands here, so its own message is replaced by "Filtered
            // out".
            if (!preserve)
                return Result.Failure<T>("Filtered out");
            return result;
        }

        public static Result<T2> Select<T1, T2>(this Result<T1> result, Func<T1, T2> function) {
            return result.SelectMany(function.Compose(Result.Success));
        }

        public static Result<T3> SelectMany<T1, T2, T3>(this Result<T1> result, Func<T1, Result<T2>> function, Func<T1, T2, T3> combiner) {
            return result.SelectMany(x => function(x).Select(y => combiner(x, y)));
        }

        public static Result<T2> SelectMany<T1, T2>(this Result<T1> result, Func<T1, Result<T2>> function) {
            return result.Match(
                success => function(success),
                Result.Failure<T2>
            );
        }
    }
}
