/*
 * Wraps an item with a selection flag and tells observers when the flag is set. Each assignment to
 * IsSelected raises IsSelectedChanged with the new value and then PropertyChanged for
 * "IsSelected", in that order. Both events fire even when the assigned value equals the old one.
 * Item is fixed at construction.
 */
using System;
using System.ComponentModel;

namespace Sollavo.Core.Model {
  public class Selectable<T> : INotifyPropertyChanged {
    public Selectable(T item) {
      Item = item;
    }

    public T Item { get; private set; }

    private bool _isSelected;
    public bool IsSelected {
      get { return _isSelected; }
      set {
        _isSelected = value;
        OnIsSelectedChanged();
        OnPropertyChanged("IsSelected");
      }
    }

    #region INotifyPropertyChanged Members
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) {
      if(null != PropertyChanged) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion PropertyChanged

    #region IsSelectedChanged Event

    /// <summary>
    /// Broadcasted whenever the associated value contained in the
    /// selectable has its IsSelected state change.
    /// </summary>
    public event EventHandler<IsSelectedChangedEventArgs> IsSelectedChanged;

    protected virtual void OnIsSelectedChanged() {
      if(null != IsSelectedChanged) {
        // The args carry the value just stored, read back through the getter.
        IsSelectedChanged(this, new IsSelectedChangedEventArgs { IsSelected = IsSelected});
      }
    }
    #endregion
  }
}
