namespace System.Collections.Generic
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;

    public static class ListExtensions
    {
        /// <summary>
        /// Throws on an empty list, since index -1 is read.
        /// </summary>
        public static T LastItem<T>( this IList<T> list )
        {
            return list[list.Count - 1];
        }

        /// <summary>
        /// Returns a sublist of a List providing a lightweight view of the data in the underlying list (no actual data copying).
        /// </summary>
        /// <typeparam name="T">Data type</typeparam>
        /// <param name="list">The list to make the sublist of.</param>
        /// <param name="startIndex">The start (zero based) index of the child list.</param>
        /// <param name="count">The number of items to return from the startIndex in the list.</param>
        /// <returns>The sublist with the requested startIndex and count.</returns>
        public static IList<T> SubList<T>( this IList<T> list, int startIndex, int count )
        {
            return new SubList<T>( list, startIndex, count );
        }

        /// <summary>
        /// Returns a sublist of a List providing a lightweight view of the data in the underlying list (no actual data copying).
        /// </summary>
        /// <typeparam name="T">Data type</typeparam>
        /// <param name="list">The list to make the sublist of.</param>
        /// <param name="startIndex">The start (zero based) index of the child list.</param>
        /// <returns>The sublist with the requested startIndex and an appropriate count based on the original list count and the startIndex.</returns>
        public static IList<T> SubList<T>( this IList<T> list, int startIndex )
        {
            // Count is the number of items from startIndex to the end; for example a list of 10
            // with startIndex 3 gives 7.
            return new SubList<T>( list, startIndex, list.Count - startIndex );
        }

        /// <summary>
        /// Find the index of the matching item where the provided match predicate function returns true.
        /// </summary>
        /// <typeparam name="T">The type of list.</typeparam>
        /// <param name="list">The list instance search against.</param>
        /// <param name="match">The predicate to use to compare values in the list.</param>
        /// <returns>
        /// The index of the matching element or -1 if none found.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when the list or match values are null.</exception>
        public static int FindIndex<T>( this IList<T> list, Predicate<T> match )
        {
            return FindIndex( list, 0, match );
        }

        /// <summary>
        /// /// Find the index of the matching item starting from the specified startIndex position where the provided match predicate function returns true.
        /// </summary>
        /// <typeparam name="T">The type of list.</typeparam>
        /// <param name="list">The list instance search against.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="match">The predicate to use to compare values in the list.</param>
        /// <returns>
        /// The index of the matching element or -1 if none found.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when the list or match values are null.</exception>
        public static int FindIndex<T>( this IList<T> list, int startIndex, Predicate<T> match )
        {
            if (list is null) throw new ArgumentNullException("list");
            if (match is null) throw new ArgumentNullException("match");

            // A startIndex at or past Count returns -1 without calling match; a negative start
            // reaches the list's indexer.
            for (var i = startIndex; i < list.Count; i++)
            {
                var value = list[i];
                if (match( value ))
                {
                    return i;
                }
            }

            return -1;
        }

        public static void SwapValues<T>( this IList<T> list, int firstPosition, int secondPosition )
        {
            var tempValue = list[firstPosition];
            list[firstPosition] = list[secondPosition];
            list[secondPosition] = tempValue;
        }

        public static void SwapValues<T>( this T[] list, int firstPosition, int secondPosition )
        {
            var tempValue = list[firstPosition];
            list[firstPosition] = list[secondPosition];
            list[secondPosition] = tempValue;
        }

        public static T RandomlyChoose<T>( this IList<T> collection,
                                           Random randomizer )
        {
            // The upper bound of Random.Next is exclusive, so every index from 0 to Count - 1 can
            // be chosen; an empty list makes Random.Next return 0 and the read throws.
            var randomIndex = randomizer.Next( 0, collection.Count );
            return collection[randomIndex];
        }

        /// <summary>
        /// Shuffle the values in a list "in place" - that is, rearrange the order of the values in the list, disturbing the original order.
        /// </summary>
        /// <typeparam name="T">The type of list.</typeparam>
        /// <param name="listToShuffleInPlace">The list to shuffle.</param>
        /// <param name="rnd">The random number generator instance to use.</param>
        public static void ShuffleInPlace<T>( this IList<T> listToShuffleInPlace, Random rnd )
        {
            // Fisher-Yates shuffle from the end: n is decremented first, then k is picked from 0
            // to n inclusive and swapped with position n. For 3 items, position 2 swaps with 0..2,
            // then position 1 with 0..1.
            for (var n = listToShuffleInPlace.Count; n > 1;)
            {
                var k = rnd.Next( --n + 1 );
                listToShuffleInPlace.SwapValues( k, n );
            }
        }

        public static void ShuffleInPlace<T>( this T[] arrayToShuffleInPlace, Random rnd )
        {
            for (var n = arrayToShuffleInPlace.Length; n > 1;)
            {
                var k = rnd.Next( --n + 1 );
                arrayToShuffleInPlace.SwapValues( k, n );
            }
        }

        public static IEnumerable<T> ShuffledElements<T>( this IList<T> list, int randomNumberSeed = 0 )
        {
            // Seed 0 means "no seed", so a fresh random seed is used; any other value gives a
            // repeatable order.
            var randomGenerator = (randomNumberSeed == 0) ? new Random(RandomExtensions.RandomSeed) : new Random(randomNumberSeed);

            // Both range ends are passed as inclusive indexes, 0 and Count - 1.
            foreach (var position in randomGenerator.ShuffledIntegerRange( 0, list.Count - 1 ))
            {
                yield return list[position];
            }
        }
    }

    /// <summary>
    /// A view of another list. Contrary to the List 'GetRange' method, this one does not copy the original data; it provides
    /// a direct readonly view to the underlying data via a pointer middleman. When changes are made to the parent list they are
    /// directly reflected in the child version since the base list is not copied.
    /// </summary>
    /// <remarks>http://stackoverflow.com/questions/3176602/how-to-force-c-sharp-to-pass-class-by-reference-as-they-do-for-value-types</remarks>
    /// <typeparam name="T">The generic type parameter.</typeparam>
    internal class SubList<T> : IList<T>
    {
        private readonly IList<T> _inner;

        private readonly int _start;

        private readonly int _count;

        private readonly int _end;

        /// <summary>
        /// A count running past the inner list is cut back to its end. For an inner list of 10,
        /// start 8 and count 5, the end is 10 and the count 2.
        /// </summary>
        public SubList( IList<T> inner, int start, int count )
        {
            _inner = inner;
            _start = start;
            if (_start + count > _inner.Count)
            {
                _end = _start + (_inner.Count - _start);
            }
            else
            {
                _end = _start + count;
            }

            _count = _end - _start;
        }

        /// <summary>
        /// The count is fixed when the view is made, so items added to the parent later are not
        /// seen, and a shorter parent ends enumeration early.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => _inner.Skip( _start ).Take( _count ).GetEnumerator();

        IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void Add( T item ) => throw new InvalidOperationException();

        public void Clear() => throw new InvalidOperationException();

        public bool Contains( T item ) => _inner.Skip( _start ).Take( _count ).Contains( item );

        /// <summary>
        /// Array size is not checked first; a short array throws part way, after some items were
        /// copied.
        /// </summary>
        public void CopyTo( T[] array, int arrayIndex )
        {
            for (var i = _start; i < _end; i++)
            {
                array[arrayIndex++] = _inner[i];
            }
        }

        public bool Remove( T item ) => throw new InvalidOperationException();

        public int Count => _count;

        public bool IsReadOnly => true;

        public int IndexOf( T item )
        {
            for (var i = _start; i < _end; i++)
            {
                // Compares with the default equality comparer, so a null item in the range is handled.
                if (EqualityComparer<T>.Default.Equals( _inner[i], item ))
                {
                    return i - _start;
                }
            }

            return -1;
        }

        public void Insert( int index, T item ) => throw new InvalidOperationException();

        public void RemoveAt( int index ) => throw new InvalidOperationException();

        /// <summary>
        /// The index is not checked against the view's count, so reads and writes can reach parent
        /// items outside the view. The setter writes through to the parent although IsReadOnly is
        /// true.
        /// </summary>
        public T this[int index]
        {
            get { return _inner[index + _start]; }
            set { _inner[index + _start] = value; }
        }
    }
}
