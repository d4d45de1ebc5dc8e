using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Sollavo.Core.Collections
{
  /// <summary>
  ///  http://www.codeproject.com/KB/WPF/SortableBindingCollection.aspx?msg=2730073
  /// </summary>
  public class SortableObservableCollection<T> : ObservableCollection<T>
  {
    /// <summary>
    /// While true, both collection and property change events are swallowed, so the moves made
    /// during a sort reach no listener.
    /// </summary>
    protected virtual bool IsCancelNotifyChanges { get; set; }

    /// <summary>
    /// Sorts the collection in ascending order according to the value of the property specified by the keySelector.
    /// </summary>
    /// <typeparam name="TKey">The type of the property to use in the ordering.</typeparam>
    /// <param name="keySelector">The property whose value controls the ordering.</param>
    public void Sort<TKey>(Func<T, TKey> keySelector)
    {
      InternalSort(Items.OrderBy(keySelector));
    }

    /// <summary>
    /// Sorts the collection in ascending order according to the value of the property specified by the keySelector.
    /// </summary>
    /// <typeparam name="TKey">The type of the property to use in the ordering.</typeparam>
    /// <param name="keySelector">The property whose value controls the ordering.</param>
    /// <param name="comparer">A custom comparer to use.</param>
    public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
    {
      InternalSort(Items.OrderBy(keySelector, comparer));
    }

    private void InternalSort(IEnumerable<T> sortedItems)
    {
      try
      {
        IsCancelNotifyChanges = true;

        // Run the ordering once into a list before any Move, so the sort key is not re-evaluated
        // against a collection that is being rearranged.
        var lSorted = sortedItems.ToList();
        foreach (T item in lSorted)
        {
          // IndexOf relies on Equals, so duplicate items all resolve to their first occurrence.
          int oldIndex = IndexOf(item);
          int newIndex = lSorted.IndexOf(item);
          if (oldIndex >= 0 && newIndex >= 0)
            Move(oldIndex, newIndex);
        }
      }
      finally
      {
        // The flag is cleared even if the key selector or comparer throws; otherwise the
        // collection would stay silent for good.
        IsCancelNotifyChanges = false;
      }

      // Raised after the flag is cleared so it gets through, and raised even when nothing moved;
      // bound views then refresh once.
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      if (!IsCancelNotifyChanges)
        base.OnCollectionChanged(e);
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      if (!IsCancelNotifyChanges)
        base.OnPropertyChanged(e);
    }
  }
}
