/*
 * Base for view models that exposes Enabled and State as change-notifying properties, plus an
 * Enable/Disable pair with overridable hooks. Each accessor first calls VerifyCalledOnUIThread,
 * which is an empty method. The setters raise PropertyChanged only when the new value differs from
 * the stored one. Enable and Disable return early when the object is already in the target state.
 * Otherwise they set Enabled, which raises PropertyChanged("Enabled"), and then call OnEnabled or
 * OnDisabled.
 */
using System.ComponentModel;

namespace Sollavo.Core.Model {
  /// <summary>
  /// Base class for ViewModels.
  /// </summary>
  public abstract class ViewModelBase : INotifyPropertyChanged {
    private bool _isEnabled;
    private ViewModelState _state;

    /// <summary>
    /// This starts as an empty delegate that no caller can unsubscribe, so the combined handler is
    /// never null. The custom add and remove accessors combine subscribers into this field.
    /// </summary>
    private PropertyChangedEventHandler _propertyChangedEvent =
        delegate { };
    protected PropertyChangedEventHandler PropertyChangedEvent {
      get {
        VerifyCalledOnUIThread();
        return _propertyChangedEvent;
      }
    }

    public ViewModelState State {
      get {
        VerifyCalledOnUIThread();
        return _state;
      }
      set {
        VerifyCalledOnUIThread();
        if(value != _state) {
          _state = value;
          OnPropertyChanged("State");
        }
      }
    }

    /// <summary>
    /// Publicly available means to determine whether one
    /// or all commands that can be triggered should
    /// be enabled for use
    /// </summary>
    public bool Enabled {
      get {
        VerifyCalledOnUIThread();
        return _isEnabled;
      }
      set {
        VerifyCalledOnUIThread();
        if(value != _isEnabled) {
          _isEnabled = value;
          OnPropertyChanged("Enabled");
        }
      }
    }

    #region void Enable()
    public void Enable() {
      VerifyCalledOnUIThread();
      if(_isEnabled) {
        return;
      }
      
      // Setting the property rather than the field raises the Enabled notification before
      // OnEnabled runs.
      Enabled = true;
      OnEnabled();
    }
    #endregion

    #region void Disable()
    public void Disable() {
      VerifyCalledOnUIThread();
      if(!Enabled) {
        return;
      }

      // Clearing the flag raises the change notification first, so OnDisabled runs after observers
      // have seen Enabled become false.
      Enabled = false;
      OnDisabled();
    }
    #endregion

    protected void VerifyCalledOnUIThread() {
      // asp.net doesn't have a Dispatcher under .net 3.5, so just return.
    }

    #region INotifyPropertyChanged Members
    public event PropertyChangedEventHandler PropertyChanged {
      add {
        VerifyCalledOnUIThread();
        _propertyChangedEvent += value;
      }
      remove {
        VerifyCalledOnUIThread();
        _propertyChangedEvent -= value;
      }
    }

    protected virtual void OnPropertyChanged(string propertyName) {
      VerifyCalledOnUIThread();
      PropertyChangedEventHandler handler = _propertyChangedEvent;
      if(null != handler) {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    protected virtual void OnEnabled() {
      VerifyCalledOnUIThread();
    }

    protected virtual void OnDisabled() {
      VerifyCalledOnUIThread();
    }
  }
}
