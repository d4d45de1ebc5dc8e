using System;

namespace System.Collections.Generic {
  /// <summary>
  /// Extensions to the standard collection types.
  /// </summary>
  public static class CollectionExtensions {

    /// <summary>
    /// Legacy AddRange implementation for collections that aren't
    /// lists.
    /// </summary>
    /// <typeparam name="T">The type of items in the collection.</typeparam>
    /// <param name="collection">The collection to insert the items into.</param>
    /// <param name="items">The items to insert into the collection.</param>
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items) {
      // Both arguments are checked before anything is added, so a null argument leaves the
      // collection unchanged.
      if(null == collection) {
        throw new ArgumentNullException("collection");
      }
      if(null == items) {
        throw new ArgumentNullException("items");
      }
      // Items are enumerated once. If Add throws partway, items already added stay in the
      // collection.
      foreach(T item in items) {
        collection.Add(item);
      }
    }
  }
}
