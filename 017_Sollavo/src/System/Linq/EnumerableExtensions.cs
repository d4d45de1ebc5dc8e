using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Sollavo.Core;

namespace System.Linq
{
	/// <summary>
	/// Contains handy methods for working with <see cref="IEnumerable&lt;T&gt;"/> and LINQ (Language INtegrated Query).
	/// </summary>
	public static partial class EnumerableExtensions
	{
		#region Methods

		/// <summary>
		/// Returns whether there are any items in the sequence that are null.
		/// </summary>
		/// <typeparam name="T">The type of elements to enumerate.</typeparam>
		/// <param name="source">The sequence of items.</param>
		/// <returns></returns>
		public static bool AnyNull<T>(this IEnumerable<T> source) where T : class
		{
			// A null sequence counts as having no null items instead of throwing.
			if (source == null)
				return false;

			return source.Any(i => i == null);
		}

		private static IEnumerable<T> ExtractCols<T>(IList<IList<T>> matrix, int height, int col)
		{
			for (int rowIndex = 0; rowIndex < height; ++rowIndex)
			{
				yield return matrix[rowIndex][col];
			}
		}

		/// <summary>
		/// Swaps the rows and columns of a sequence of sequences.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="values"></param>
		/// <returns></returns>
		public static IEnumerable<IEnumerable<T>> Transpose<T>(this IEnumerable<IEnumerable<T>> values)
		{
			// Every row is measured against the first row's width, so rows are expected to have at
			// least that many items. Example: {{1,2,3},{4,5,6}} gives {{1,4},{2,5},{3,6}}.
			IList<IList<T>> matrix = ToMatrix(values);
			// An empty input still yields one empty column rather than no columns at all.
			if (matrix.Count == 0)
			{
				yield return Enumerable.Empty<T>();
				yield break;
			}

			int height = matrix.Count;
			int width = matrix[0].Count;
			for (int colIndex = 0; colIndex < width; ++colIndex)
			{
				// Each column is read lazily from the matrix, which was built when enumeration
				// began.
				yield return ExtractCols(matrix, height, colIndex);
			}
		}

		/// <summary>
		/// Executes a supplied action for each item in the sequence. You should not mutate any of the values
		/// in the sequence with this method. You should use <see cref="Select"/> or <see cref="SelectMany"/>
		/// depending on what you are trying to do.
		/// </summary>
		/// <typeparam name="T">The type of elements to enumerate.</typeparam>
		/// <param name="source">The sequence of items.</param>
		/// <param name="action">The action to execute for each item.</param>
		[ObsoleteAttribute("Use IEnumerable<T>.Run(...) instead; found in System.Interactive.dll in the System.Linq namespace.", false)]
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			if (action == null)
				throw new ArgumentNullException("action");

			foreach (T item in source)
				action(item);
		}

		/// <summary>
		/// Converts each item in the sequence to another object using a supplied
		/// <see cref="Converter&lt;TInput,TOutput&gt;"/>.
		/// </summary>
		/// <typeparam name="TInput">The type to be converted.</typeparam>
		/// <typeparam name="TOutput">The type being converted to.</typeparam>
		/// <param name="source">The sequence of items to convert.</param>
		/// <param name="action">The conversion method delegate.</param>
		/// <returns>A new sequence with converted objects.</returns>
		public static IEnumerable<TOutput> Convert<TInput, TOutput>(
			this IEnumerable<TInput> source,
			Converter<TInput, TOutput> action)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			if (action == null)
				throw new ArgumentNullException("action");

			// The checks run when Convert is called, but conversion only runs as the result is
			// enumerated.
			return source.Select(item => action(item));
		}

		/// <summary>
		/// Converts each item in the sequence to another object using a supplied instance
		/// of a class that inherits from <see cref="IConverter&lt;TInput,TOutput&gt;"/>.
		/// </summary>
		/// <typeparam name="TInput">The type to be converted.</typeparam>
		/// <typeparam name="TOutput">The type being converted to.</typeparam>
		/// <param name="source">The sequence of items to convert.</param>
		/// <param name="action">The instance of a class that inherits from <see cref="IConverter&lt;TInput,TOutput&gt;"/></param>
		/// <returns>A new sequence with converted objects.</returns>
		public static IEnumerable<TOutput> Convert<TInput, TOutput>(
			this IEnumerable<TInput> source,
			IConverter<TInput, TOutput> action)
		{
			if (action == null)
				throw new ArgumentNullException("action");

			// A null source is left to the other overload, which throws for it.
			return source.Convert(action.Convert);
		}

		/// <summary>
		/// Creates a string given a prefix, suffix, delimiter, and sequence where the sequence items are automatically
		/// converted to a string.
		/// </summary>
		/// <typeparam name="T">The type to be converted.</typeparam>
		/// <param name="source">The sequence of items.</param>
		/// <param name="prefix">An optional string to append to the front.</param>
		/// <param name="delimiter">An optional string that will be used to separate creates strings representing each individual item in the sequence.</param>
		/// <param name="suffix">An optional string to append to the end if the sequence is not empty.</param>
		/// <param name="returnEmptyStringIfEmpty">True to return a string empty instead of the prefix and suffix. default is false.</param>
		/// <returns>A string representing the specified sequence.</returns>
		public static string JoinWithDelimiter<T>(
			this IEnumerable<T> source,
			string prefix,
			string delimiter,
			string suffix,
			bool returnEmptyStringIfEmpty)
		{
			// Each item goes through ToString, so a null item throws NullReferenceException.
			return JoinWithDelimiter(source, prefix, delimiter, suffix, returnEmptyStringIfEmpty, item => item.ToString());
		}

		/// <summary>
		/// Creates a string given a prefix, suffix, delimiter, and sequence where the sequence items are automatically
		/// converted to a string using the specified function.
		/// </summary>
		/// <typeparam name="T">The type to be converted.</typeparam>
		/// <param name="source">The sequence of items.</param>
		/// <param name="prefix">An optional string to append to the front.</param>
		/// <param name="delimiter">An optional string that will be used to separate creates strings representing each individual item in the sequence.</param>
		/// <param name="suffix">An optional string to append to the end if the sequence is not empty.</param>
		/// <param name="returnEmptyStringIfEmpty">True to return a string empty instead of the prefix and suffix. default is false.</param>
		/// <param name="toString">Delegate to be used to convert a single item to a string.</param>
		/// <returns>A string representing the specified sequence.</returns>
		public static string JoinWithDelimiter<T>(
			this IEnumerable<T> source,
			string prefix,
			string delimiter,
			string suffix,
			bool returnEmptyStringIfEmpty,
			Func<T, string> toString)
		{
			bool hasItems = false;
			StringBuilder sb = new StringBuilder();
			if (source != null)
			{
				bool isNotFirstItem = false;
				foreach (T item in source)
				{
					// The prefix is written on the first item, so a lazy source is walked only
					// once.
					if (!hasItems)
					{
						sb.Append(prefix);
						hasItems = true;
					}

					// The delimiter only goes between items: {1,2,3} with "(", ", ", ")" gives
					// "(1, 2, 3)".
					if (isNotFirstItem)
						sb.Append(delimiter);
					else
						isNotFirstItem = true;

					sb.Append(toString(item));
				}
			}

			// An empty or null source gives prefix plus suffix, for example "()", unless
			// returnEmptyStringIfEmpty asks for an empty string.
			if (hasItems)
				sb.Append(suffix);
			else if (returnEmptyStringIfEmpty)
				return string.Empty;
			else
			{
				sb.Append(prefix);
				sb.Append(suffix);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Skips the last element of a sequence.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <returns></returns>
		/// <remarks>
		/// I get so tired of having to call ".Take(source.Count()-1)" that it is easier just
		/// to write an extension method to do the same thing. Note this evaluates the parent
		/// sequence fully when the sequence is enumerated.
		/// </remarks>
		public static IEnumerable<T> SkipLast<T>(this IEnumerable<T> source)
		{
			// The last item cannot be known until the source ends, so enumeration holds back one
			// item.
			return source.SkipLast(1);
		}

		/// <summary>
		/// Returns a new sequence that contains the elements of the source sequence with an index on it. This 
		/// enables you to write queries that depend on an index value. You can specify a starting index for
		/// the sequence, which would typically be 0.
		/// </summary>
		/// <typeparam name="T">Type of the source sequence.</typeparam>
		/// <param name="source">The source sequence.</param>
		/// <param name="startingIndex">The starting index for the sequence.</param>
		/// <returns>A new sequence that contains the same elements as the source, but with an index for each element.</returns>
		public static IEnumerable<KeyValuePair<int, T>> WithIndex<T>(this IEnumerable<T> source, int startingIndex)
		{
			// The index counts from startingIndex: with 5, {a,b} gives (5,a), (6,b).
			return source.Select((item, index) => new KeyValuePair<int, T>(startingIndex + index, item));
		}

		/// <summary>
		/// Returns a new sequence by running a selector that returns a class (nullable) over a sequence
		/// but only returns items for objects that aren't null.
		/// </summary>
		/// <typeparam name="TSource">Type of the source sequence.</typeparam>
		/// <typeparam name="TResult">Type of the resulting sequence.</typeparam>
		/// <param name="source">The source sequence.</param>
		/// <param name="selector">The method that returns an object value.</param>
		/// <returns>A new sequence that contains all values that are not null.</returns>
		public static IEnumerable<TResult> SelectNonNull<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
			where TResult : class
		{
			// The selector runs exactly once per item, and only non-null results are kept.
			return source
				.Select(s => new ItemWithResult<TSource, TResult>(s, selector(s)))
				.Where(a => a.obj != null)
				.Select(a => a.obj);
		}

		/// <summary>
		/// Generates a sequence of KeyValuePair objects as the primary result. Key is generated using the specified
		/// method delegate and the value is the item that was passed in.
		/// </summary>
		/// <typeparam name="TKey">The method that returns an object value.</typeparam>
		/// <typeparam name="TItem">The object to create the value from.</typeparam>
		/// <param name="source">The source sequence of objects.</param>
		/// <param name="indexAndItemToKey">The method delegate to create the object key.</param>
		/// <returns>A new sequence of KeyValuePair objects.</returns>
		public static IEnumerable<KeyValuePair<TKey, TItem>> WithKey<TKey, TItem>(this IEnumerable<TItem> source, Func<TItem, int, TKey> indexAndItemToKey)
		{
			// The delegate gets the item first and its zero-based position second.
			return source.Select((item, index) => new KeyValuePair<TKey, TItem>(indexAndItemToKey(item, index), item));
		}

		/// <summary>
		/// Returns whether two sequences are equal. 
		/// </summary>
		/// <typeparam name="TLeft"></typeparam>
		/// <typeparam name="TRight"></typeparam>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <param name="areItemsEqual"></param>
		/// <returns></returns>
		public static bool SequenceEqual<TLeft, TRight>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TRight, bool> areItemsEqual)
		{
			IEnumerator<TLeft> enum1 = left.GetEnumerator();
			IEnumerator<TRight> enum2 = right.GetEnumerator();
			bool has1 = enum1.MoveNext();
			bool has2 = enum2.MoveNext();
			while (has1 && has2)
			{
				if (!areItemsEqual(enum1.Current, enum2.Current))
					return false;
				has1 = enum1.MoveNext();
				has2 = enum2.MoveNext();
			}
			// The loop ends when either side runs out. Equal flags mean both ran out together, so
			// a shorter sequence that matches the start of a longer one still compares unequal.
			return has1 == has2;	// Eliminates length differences
		}

		/// <summary>
		/// Returns whether two sequences are equal. 
		/// </summary>
		/// <typeparam name="TLeft"></typeparam>
		/// <typeparam name="TRight"></typeparam>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <param name="areItemsEqual"></param>
		/// <returns></returns>
		public static bool NullableSequenceEqual<TLeft, TRight>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TRight, bool> areItemsEqual)
			where TLeft : class
			where TRight : class
		{

			IEnumerator<TLeft> enum1 = left.GetEnumerator();
			IEnumerator<TRight> enum2 = right.GetEnumerator();
			bool has1 = enum1.MoveNext();
			bool has2 = enum2.MoveNext();
			while (has1 && has2)
			{
				TLeft v1 = enum1.Current;
				TRight v2 = enum2.Current;
				if (v1 == null)
				{
					if (v2 != null)
						return false;
				}
				else if (v2 == null)
					return false;
				else if (!areItemsEqual(v1, v2))
					return false;
				has1 = enum1.MoveNext();
				has2 = enum2.MoveNext();
			}
			return has1 == has2;	// Eliminates length differences
		}

		/// <summary>
		/// Returns an integer that represents the comparison between two sequences.
		/// Similar to <see langword="string.Compare"/>.
		/// </summary>
		/// <typeparam name="TLeft"></typeparam>
		/// <typeparam name="TRight"></typeparam>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <param name="compareItems"></param>
		/// <returns></returns>
		public static int SequenceCompare<TLeft, TRight>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TRight, int> compareItems)
		{
			IEnumerator<TLeft> enum1 = left.GetEnumerator();
			IEnumerator<TRight> enum2 = right.GetEnumerator();
			bool has1 = enum1.MoveNext();
			bool has2 = enum2.MoveNext();
			while (has1 && has2)
			{
				int comp = compareItems(enum1.Current, enum2.Current);
				if (comp != 0)
					return comp;
				has1 = enum1.MoveNext();
				has2 = enum2.MoveNext();
			}
			// A sequence that is a prefix of the other sorts first, as in string ordering: {1,2}
			// against {1,2,3} gives -1.
			if (has1 == has2)
				return 0;
			else if (has1)
				return 1;
			else
				return -1;
		}

		/// <summary>
		/// Returns a sequence containing tuples of every two adjacent/consecutive items in the sequence,
		/// e.g. {1, 2, 3} -> {(1, 2), (2, 3)}.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <returns></returns>
		public static IEnumerable<Tuple<T, T>> AsAdjacentPairs<T>(this IEnumerable<T> source)
		{
			// Adjacent pairs overlap: each item except the first and last shows up in two tuples.
			// Fewer than two items give no pairs.
			IEnumerator<T> e = source.GetEnumerator();
			if (e.MoveNext())
			{
				T prev = e.Current;
				while (e.MoveNext())
				{
					T current = e.Current;
					yield return Tuple.Create(prev, current);
					prev = current;
				}
			}
		}

		/// <summary>
		/// Returns a sequence containing tuples made up from loading two adjacent items at a time until
		/// no additional pair is available, e.g. {1,2,3} -> {(1,2)}, {1,2,3,4} -> {(1,2), (3,4)}.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <returns></returns>
		public static IEnumerable<Tuple<T, T>> AsNonOverlappingPairs<T>(this IEnumerable<T> source)
		{
			IEnumerator<T> e = source.GetEnumerator();
			while (e.MoveNext())
			{
				T item1 = e.Current;
				// An odd last item has no partner and is dropped.
				if (!e.MoveNext())
					yield break;
				T item2 = e.Current;
				yield return Tuple.Create(item1, item2);
			}
		}

		/// <summary>
		/// Zips together two consecutive sequences that have been sorted in a consistent fashion. In other words,
		/// the values of the sequences are assumed to be "aligned", and the comparison function should return
		/// zero if the values are usable as a matching pair.
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <param name="sequence1"></param>
		/// <param name="sequence2"></param>
		/// <param name="alignmentComparison"></param>
		/// <param name="includeMissingSequence1"></param>
		/// <param name="includeMissingSequence2"></param>
		/// <returns></returns>
		public static IEnumerable<Tuple<T1, T2>> AlignedZip<T1, T2>(
			this IEnumerable<T1> sequence1,
			IEnumerable<T2> sequence2,
			Func<T1, T2, int> alignmentComparison,
			bool includeMissingSequence1,
			bool includeMissingSequence2)
		{
			IEnumerator<T1> enum1 = sequence1.GetEnumerator();
			IEnumerator<T2> enum2 = sequence2.GetEnumerator();
			bool has1 = enum1.MoveNext();
			bool has2 = enum2.MoveNext();
			while (has1 || has2)
			{
				if (!has1)
				{
					// Once sequence1 is exhausted and its gaps are unwanted, the remaining items
					// of sequence2 can only be gaps, so the loop stops.
					if (!includeMissingSequence1)
						break;
					yield return Tuple.Create(default(T1), enum2.Current);
					has2 = enum2.MoveNext();
				}
				else if (!has2)
				{
					if (!includeMissingSequence2)
						break;
					yield return Tuple.Create(enum1.Current, default(T2));
					has1 = enum1.MoveNext();
				}
				else
				{
					// Negative means sequence1's item sorts first and has no partner yet, so it is
					// emitted alone (if wanted) and only sequence1 moves on. Example: {1,3}
					// against {2,3} gives (1,-), (-,2), (3,3) when both flags are set.
					int compareResult = alignmentComparison(enum1.Current, enum2.Current);
					if (compareResult < 0)
					{
						// With the flag off, the unmatched item is skipped silently rather than
						// ending the loop; only the tail of a sequence ends it.
						if (includeMissingSequence2)
						{
							yield return Tuple.Create(enum1.Current, default(T2));
						}
						has1 = enum1.MoveNext();
					}
					else if (compareResult > 0)
					{
						if (includeMissingSequence1)
						{
							yield return Tuple.Create(default(T1), enum2.Current);
						}
						has2 = enum2.MoveNext();
					}
					else
					{
						yield return Tuple.Create(enum1.Current, enum2.Current);
						has1 = enum1.MoveNext();
						has2 = enum2.MoveNext();
					}
				}
			}
		}

		/// <summary>
		/// Merges two ordered sequences into a single ordered sequence.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="sortedSequence1"></param>
		/// <param name="sortedSequence2"></param>
		/// <param name="comparison"></param>
		/// <param name="removeDuplicates"></param>
		/// <returns></returns>
		public static IEnumerable<T> MergeSorted<T>(this IEnumerable<T> sortedSequence1, IEnumerable<T> sortedSequence2, Func<T, T, int> comparison, bool removeDuplicates)
		{
			IEnumerator<T> enum1 = sortedSequence1.GetEnumerator();
			IEnumerator<T> enum2 = sortedSequence2.GetEnumerator();
			bool has1 = enum1.MoveNext();
			bool has2 = enum2.MoveNext();
			while (has1 || has2)
			{
				if (!has1)
				{
					yield return enum2.Current;
					has2 = enum2.MoveNext();
				}
				else if (!has2)
				{
					yield return enum1.Current;
					has1 = enum1.MoveNext();
				}
				else
				{
					int compareResult = comparison(enum1.Current, enum2.Current);
					if (compareResult < 0)
					{
						yield return enum1.Current;
						has1 = enum1.MoveNext();
					}
					else if (compareResult > 0)
					{
						yield return enum2.Current;
						has2 = enum2.MoveNext();
					}
					else
					{
						// On equal keys the item from the first sequence goes first. With
						// removeDuplicates only that item is kept and the second sequence's match
						// is dropped. Both enumerators then move on, so each match pairs one item
						// from each side.
						yield return enum1.Current;
						if (!removeDuplicates)
						{
							yield return enum2.Current;
						}
						has1 = enum1.MoveNext();
						has2 = enum2.MoveNext();
					}
				}
			}
		}

		/// <summary>
		/// Merges two sequences into a single sequence by creating tuples and adding any missing entries in the sequence.
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <param name="first"></param>
		/// <param name="second"></param>
		/// <returns></returns>
		public static IEnumerable<Tuple<T1, T2>> Zip<T1, T2>(this IEnumerable<T1> first, IEnumerable<T2> second)
		{
			// Pairs stop at the shorter sequence; use ZipWithMissing to keep the extra items.
			return Enumerable.Zip(first, second, new Func<T1, T2, Tuple<T1, T2>>(Tuple.Create));
		}

		/// <summary>
		/// Acts like <see langword="ToList"/> but will generate a count with the "int" parameter.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public static IEnumerable<T> ToCountedEnumerable<T>(this IEnumerable<T> source, out int count)
		{
			// A collection is returned as it stands without copying, so later changes to it show
			// through the result. Any other sequence is enumerated once into a list so the count
			// and the items agree.
			var ic = source as ICollection<T>;
			if (ic != null)
			{
				count = ic.Count;
				return ic;
			}

			var list = source.ToList();
			count = list.Count;
			return list;
		}

		/// <summary>
		/// Zips two sequences, plugging in missing slots with a default value.
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <param name="sequence1"></param>
		/// <param name="sequence2"></param>
		/// <param name="sequence1EmptyValueProvider"></param>
		/// <param name="sequence2EmptyValueProvider"></param>
		/// <returns></returns>
		public static IEnumerable<Tuple<T1, T2>> ZipWithMissing<T1, T2>(this IEnumerable<T1> sequence1, IEnumerable<T2> sequence2, Func<T1> sequence1EmptyValueProvider, Func<T2> sequence2EmptyValueProvider)
		{
			IEnumerator<T1> enum1 = sequence1.GetEnumerator();
			IEnumerator<T2> enum2 = sequence2.GetEnumerator();
			bool has1 = enum1.MoveNext();
			bool has2 = enum2.MoveNext();
			// The shorter sequence is padded by calling its provider once per missing slot, so the
			// result is as long as the longer input. Example: {1,2,3} with {a} gives (1,a), (2,p),
			// (3,p).
			while (has1 || has2)
			{
				if (has1 && has2)
				{
					yield return Tuple.Create(enum1.Current, enum2.Current);
					has2 = enum2.MoveNext();
					has1 = enum1.MoveNext();
				}
				else if (!has1)
				{
					yield return Tuple.Create(sequence1EmptyValueProvider(), enum2.Current);
					has2 = enum2.MoveNext();
				}
				else if (!has2)
				{
					yield return Tuple.Create(enum1.Current, sequence2EmptyValueProvider());
					has1 = enum1.MoveNext();
				}
			}
		}

		/// <summary>
		/// Zips two sequences, plugging in missing slots with the type's default value.
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <param name="sequence1"></param>
		/// <param name="sequence2"></param>
		/// <returns></returns>
		public static IEnumerable<Tuple<T1, T2>> ZipWithMissing<T1, T2>(this IEnumerable<T1> sequence1, IEnumerable<T2> sequence2)
		{
			// Missing slots get default(T), null for references, so a real null and a gap cannot
			// be told apart.
			return sequence1.ZipWithMissing(sequence2, () => default(T1), () => default(T2));
		}

		/// <summary>
		/// Filters a sequence so only non-<see langword="null"/> items are kept.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <returns></returns>
		public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source) where T : class
		{
			return source.Where(item => item != null);
		}

		#region Result

		/// <summary>
		/// A special <c>Select</c> that operates on a sequence of Result&lt;T&gt; instead of
		/// a sequence of T.
		/// </summary>
		/// <remarks>
		/// To use this <c>Select</c> in practice you'll generally turn your sequence into
		/// a sequence of <see cref="Result&lt;T&gt;"/> using whatever means are necessary,
		/// then apply this <c>Select</c> to it.
		/// </remarks>
		/// <typeparam name="T">Type of values in the source sequence.</typeparam>
		/// <typeparam name="TResult">Type of values in the resulting sequence.</typeparam>
		/// <param name="source">The source sequence of <see cref="Result&lt;T&gt;"/> objects.</param>
		/// <param name="selector">A function that transforms an object of type <c>T</c> into a <see cref="Result&lt;TResult&gt;"/> object.</param>
		/// <returns></returns>
		public static IEnumerable<Result<TResult>> Select<T, TResult>(this IEnumerable<Result<T>> source, Func<T, Result<TResult>> selector)
		{
			foreach (var item in source)
			{
				// A failure is passed through with its reason and the selector is not called for
				// it. Each item is mapped on its own, so later items are still processed after a
				// failure.
				yield return item.IsSuccess ? selector(item.Value) : Result.Failure<TResult>(item.Reason);
			}
		}

		/// <summary>
		/// Converts a sequence of Result&lt;T&gt; objects to a single Result&lt;IEnumerable&lt;T&gt;&gt; object that is
		/// successful if-and-only-if all elements of the sequence were originally successful. If all the
		/// items in the sequence were successful, the resulting <c>Result</c> object will contain an
		/// <see cref="IEnumerable&lt;T&gt;"/> sequence that will return all the <c>Value</c> elements
		/// of the orignal sequence.
		/// </summary>
		/// <remarks>
		/// To use this <c>ToResult</c> in practice you'll generally first apply a <c>Select</c>
		/// where the selector returns a <see cref="Result&lt;T&gt;"/> object. Chain that with
		/// an invocation of this method to reduce the sequence down to a single <see cref="Result&lt;T&gt;"/>.
		/// </remarks>
		/// <typeparam name="T">Type of values in the source sequence.</typeparam>
		/// <param name="source">The source sequence of <see cref="Result&lt;T&gt;"/> objects.</param>
		/// <returns></returns>
		public static Result<IEnumerable<T>> ToResult<T>(this IEnumerable<Result<T>> source)
		{
			var allGrabbedValues = new List<T>();

			foreach (Result<T> result in source)
			{
				// The first failure ends enumeration of the source and its reason becomes the
				// overall reason; later items are never read.
				if (!result)
					return Result.Failure<IEnumerable<T>>(result.Reason);

				allGrabbedValues.Add(result.Value);
			}

			// An all-success but empty source gives a success holding an empty sequence.
			return allGrabbedValues.Count == 0
				? Result.Success(Enumerable.Empty<T>())
				: Result.Success<IEnumerable<T>>(allGrabbedValues);
		}

		#endregion Result

		#region Enumerable Aggregate Supporting Functions

		/// <summary>
		/// Returns the product of the sequence of supplied values.
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public static int Product(this IEnumerable<int> values)
		{
			// Aggregate without a seed throws InvalidOperationException on an empty sequence
			// rather than returning 1. Integer multiplication wraps on overflow unless the build
			// checks arithmetic.
			return values.Aggregate((a, b) => a * b);
		}

		/// <summary>
		/// Returns the product of the sequence of supplied values.
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public static long Product(this IEnumerable<long> values)
		{
			return values.Aggregate((a, b) => a * b);
		}

		/// <summary>
		/// Returns the product of the sequence of supplied values.
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public static double Product(this IEnumerable<double> values)
		{
			// Doubles overflow to infinity rather than throwing.
			return values.Aggregate((a, b) => a * b);
		}

		/// <summary>
		/// Returns the product of the sequence of supplied values.
		/// </summary>
		/// <param name="values"></param>
		/// <returns></returns>
		public static decimal Product(this IEnumerable<decimal> values)
		{
			// Decimal multiplication throws OverflowException when the product goes out of range.
			return values.Aggregate((a, b) => a * b);
		}
		#endregion Enumerable Aggregate Supporting Functions

		#region Hierarchical Entity Functions

		/// <summary>
		/// Simple function to return only the items passed in as a parameter array instead of a sequence
		/// of items.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="args"></param>
		/// <returns></returns>
		public static IEnumerable<T> Return<T>(params T[] args)
		{
			// The params array itself is returned, so a caller passing an array sees later changes
			// made to it.
			return args;
		}

		/// <summary>
		/// Private recursive method that leverages members of the IEnumerable&lt;T&gt; type to create
		/// a hierarchical view of the data being passed in.
		/// </summary>
		/// <typeparam name="TEntity">Type of object in the source sequences.</typeparam>
		/// <typeparam name="TProperty">Type of the property used to create the unique key and the ref key.</typeparam>
		/// <param name="allItems">The sequence of items being evaulated for the hierarchy.</param>
		/// <param name="parentItem">The specified parent object for the current node.</param>
		/// <param name="idProperty">The method to return the object ID.</param>
		/// <param name="parentIdProperty">The method to return the parent object that the current node references.</param>
		/// <param name="depth">The hierarchical level.</param>
		/// <returns></returns>
		private static IEnumerable<HierarchyNode<TEntity>> CreateHierarchy<TEntity, TProperty>(
			IEnumerable<TEntity> allItems,
			TEntity parentItem,
			Func<TEntity, TProperty> idProperty,
			Func<TEntity, TProperty> parentIdProperty,
			int depth) where TEntity : class // ReSharper disable ReturnValueOfPureMethodIsNotUsed
		{
			// A node with no parent matches items whose parent id equals default(TProperty), so
			// roots must carry the default id (for example 0 for an int key). Below the roots, a
			// child matches when its parent id Equals the parent's id, which calls Equals on the
			// parent's id.
			var query = from item in allItems
						where parentItem != null
							  ? idProperty(parentItem).Equals(parentIdProperty(item))
							  : object.Equals(parentIdProperty(item), default(TProperty))
						select item;
			// ReSharper restore ReturnValueOfPureMethodIsNotUsed
			if (query.Any())
			{
				// Depth goes up once per level, before the loop, so every sibling gets the same
				// value: roots get 1, their children 2.
				++depth;
				foreach (TEntity entity in query)
				{
					// ReSharper disable ReturnValueOfPureMethodIsNotUsed
					var childItems = CreateHierarchy(allItems, entity, idProperty, parentIdProperty, depth);
					// ReSharper restore ReturnValueOfPureMethodIsNotUsed
					yield return new HierarchyNode<TEntity>
					{
						Entity = entity,
						ChildNodes = childItems,
						Depth = depth
					};
				}
			}
		}

		/// <summary>
		/// Creates a hierarchical view of the sequence so that each node in the sequence knows about its child nodes.
		/// </summary>
		/// <typeparam name="TEntity">Type of object in the source sequence.</typeparam>
		/// <typeparam name="TProperty">Type of the property used to create the unique key and the ref key.</typeparam>
		/// <param name="allItems">The source sequence.</param>
		/// <param name="idProperty">The method to return the object ID.</param>
		/// <param name="parentIdProperty">The method to return the parent object that the current node references.</param>
		/// <returns></returns>
		public static IEnumerable<HierarchyNode<TEntity>> AsHierarchy<TEntity, TProperty>(
			this IEnumerable<TEntity> allItems,
			Func<TEntity, TProperty> idProperty,
			Func<TEntity, TProperty> parentIdProperty) where TEntity : class
		{
			// A null parent selects the roots, and 0 is the depth before roots, so roots come out
			// at depth 1.
			return CreateHierarchy(allItems, default(TEntity), idProperty, parentIdProperty, 0);
		}

		#endregion

		/// <summary>
		/// Materializes a single row of a sequence of sequences into a list.
		/// </summary>
		private static List<T> RowToList<T>(IEnumerable<T> row)
		{
			return row.ToList();
		}

		#endregion Methods
	}
}
