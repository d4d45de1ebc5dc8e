/*
 * Lazily projects an enumerator. Movement, reset and disposal go straight to the wrapped
 * enumerator. The selector runs on each read of Current, so reading it twice calls the selector
 * twice.
 */
using System.Collections;
using System.Collections.Generic;

namespace System.Linq {
    public class SelectedEnumerator<TSource, TResult> : IEnumerator<TResult> {
        private readonly IEnumerator<TSource> _inner;
        private readonly Func<TSource, TResult> _selector;

        public SelectedEnumerator(IEnumerator<TSource> inner, Func<TSource, TResult> selector) {
            _inner = inner;
            _selector = selector;
        }

        public TResult Current {
            get { return _selector(_inner.Current); }
        }

        /// <summary>
        /// Disposing this object also disposes the wrapped enumerator.
        /// </summary>
        public void Dispose() {
            _inner.Dispose();
        }

        object IEnumerator.Current {
            get { return Current; }
        }

        public bool MoveNext() {
            return _inner.MoveNext();
        }

        public void Reset() {
            _inner.Reset();
        }
    }
}
