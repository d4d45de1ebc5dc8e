/*
 * Helpers on raw enumerators. Select wraps one in a lazy projecting enumerator. GetNext advances
 * one step and throws when the sequence is exhausted, instead of returning a default.
 */
using System.Collections.Generic;

namespace System.Linq {
    public static class EnumeratorExtensions {
        public static IEnumerator<TResult> Select<TSource, TResult>(this IEnumerator<TSource> source, Func<TSource, TResult> selectFunction) {
            return new SelectedEnumerator<TSource, TResult>(source, selectFunction);
        }

        public static T GetNext<T>(this IEnumerator<T> source) {
            if (!source.MoveNext()) {
                throw new InvalidOperationException("No Elements");
            }
            return source.Current;
        }
    }
}
