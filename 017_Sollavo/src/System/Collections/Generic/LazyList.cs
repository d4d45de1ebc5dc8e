/*
 * Wraps an enumerator as a read-only list that pulls items only when they are needed and caches
 * each one, so the generator is advanced at most once per item and never beyond maxSize items.
 * Both the enumerator and the indexer read from the shared cache first and call GenerateItem only
 * past its end. Because the generator is consumed once, a later enumeration replays the cached
 * items before it pulls new ones.
 */
using System.Collections;
using System.Collections.Generic;

namespace System.Collections.Generic
{
    /// <summary>
    /// A class that exposes a lazy IList interface to an enumerable.
    /// </summary>
    public class LazyList<T> : IList<T>
    {
        /// <summary>
        /// Initializes a new lazy list instance.
        /// </summary>
        /// <param name="generator">The enumerator.</param>
        /// <param name="maxSize">The maximum size of the list.</param>
        public LazyList( IEnumerator<T> generator, int maxSize )
        {
            _generator = generator;
            _maxSize = maxSize;
        }

        /// <summary>
        /// The size check runs before MoveNext, so once maxSize items are cached the generator is
        /// not advanced again. For example, with maxSize 3 and 3 items cached, this returns false
        /// without touching the generator.
        /// </summary>
        private bool GenerateItem( out T item )
        {
            if (_generatedItems.Count < _maxSize && _generator.MoveNext())
            {
                item = _generator.Current;
                _generatedItems.Add( item );
                return true;
            }
            else
            {
                item = default( T );
                return false;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The loop walks by index instead of iterating the cache, so items appended during
            // enumeration, by this loop or by the indexer, are picked up on the next pass. There
            // is no loop condition; the loop ends only through yield break.
            for (var index = 0; ; index++)
            {
                if (index < _generatedItems.Count)
                {
                    yield return _generatedItems[index];
                }
                else if (GenerateItem( out var next ))
                {
                    yield return next;
                }
                else
                {
                    yield break;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private readonly IEnumerator<T> _generator;

        private readonly int _maxSize;
        private readonly List<T> _generatedItems = new List<T>();

        #region IList<T>

        public void Add( T item )
        {
            throw new System.NotImplementedException();
        }

        public void Clear()
        {
            throw new System.NotImplementedException();
        }

        public bool Contains( T item )
        {
            throw new System.NotImplementedException();
        }

        public void CopyTo( T[] array, int arrayIndex )
        {
            throw new System.NotImplementedException();
        }

        public bool Remove( T item )
        {
            throw new System.NotImplementedException();
        }

        public int Count => _maxSize;

        public bool IsReadOnly => true;

        public int IndexOf( T item )
        {
            throw new System.NotImplementedException();
        }

        public void Insert( int index, T item )
        {
            throw new System.NotImplementedException();
        }

        public void RemoveAt( int index )
        {
            throw new System.NotImplementedException();
        }

        public T this[int index]
        {
            get
            {
                if (index >= _maxSize)
                {
                    throw new System.IndexOutOfRangeException();
                }

                // This is the number of items still to pull so that index is cached. For example,
                // index 4 with 2 items cached needs 3 pulls, and a result of zero or less means
                // the item is already cached. If the generator runs out first,
                // IndexOutOfRangeException is thrown.
                var required = index + 1 - _generatedItems.Count;
                for (var count = required; count > 0; count--)
                {
                    if (!GenerateItem( out var next ))
                    {
                        throw new System.IndexOutOfRangeException();
                    }
                }

                return _generatedItems[index];
            }

            set { throw new NotImplementedException(); }
        }

        #endregion //IList
    }
}
