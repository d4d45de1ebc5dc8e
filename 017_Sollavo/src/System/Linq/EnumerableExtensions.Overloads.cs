using System;
using System.Collections.Generic;

namespace System.Linq
{
	/// <summary>
	/// The overloads and helpers of <see cref="EnumerableExtensions"/> that its other half calls.
	/// </summary>
	public static partial class EnumerableExtensions
	{
		/// <summary>
		/// Joins the items after a prefix and before a suffix; an empty source gives prefix plus suffix.
		/// </summary>
		public static string JoinWithDelimiter<T>(this IEnumerable<T> source, string prefix, string delimiter, string suffix)
		{
			return JoinWithDelimiter(source, prefix, delimiter, suffix, false);
		}

		/// <summary>
		/// Joins the items after a prefix, with no suffix.
		/// </summary>
		public static string JoinWithDelimiter<T>(this IEnumerable<T> source, string prefix, string delimiter)
		{
			return JoinWithDelimiter(source, prefix, delimiter, string.Empty, false);
		}

		/// <summary>
		/// Reads a sequence of sequences into lists of rows.
		/// </summary>
		public static IList<IList<T>> ToMatrix<T>(IEnumerable<IEnumerable<T>> values)
		{
			return values.Select(row => (IList<T>)row.ToList()).ToList();
		}

		/// <summary>
		/// An item with the result computed from it.
		/// </summary>
		private sealed class ItemWithResult<TItem, TResult>
		{
			public readonly TItem item;
			public readonly TResult obj;

			public ItemWithResult(TItem item, TResult obj)
			{
				this.item = item;
				this.obj = obj;
			}
		}
	}
}
