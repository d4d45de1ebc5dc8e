/*
 * A DependencyObject-based view-model base that implements INotifyPropertyChanged by hand and
 * tracks two values that raise change notifications: an enabled flag and a ViewModelState. Enable
 * and Disable change the flag through the Enabled property, which raises the change, and then call
 * the OnEnabled or OnDisabled hook. Every member calls VerifyCalledOnUIThread first.
 */
using System.ComponentModel;
using System.Windows;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    // We need a base INotifyPropertyChanged implementation which is DependencyObject based so we can mix in support for animation as required.
    // (e.g. Borders, Labels etc.)
    public abstract class DependencyObjectViewModelBase : DependencyObject, INotifyPropertyChanged
    {
        private bool _isEnabled;

        private Core.Model.ViewModelState _state;
        public Core.Model.ViewModelState State
        {
            get
            {
                VerifyCalledOnUIThread();
                return _state;
            }
            set
            {
                VerifyCalledOnUIThread();
                if (value == _state)
                {
                    return;
                }

                _state = value;
                OnPropertyChanged(nameof(State));
            }
        }

        /// <summary>
        /// Starts as an empty delegate, so raising the event works before any handler subscribes.
        /// The custom add and remove accessors below combine handlers onto this field.
        /// </summary>
        private PropertyChangedEventHandler _propertyChangedEvent = delegate { };

        public bool Enabled
        {
            get
            {
                VerifyCalledOnUIThread();
                return _isEnabled;
            }
            set
            {
                VerifyCalledOnUIThread();
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    OnPropertyChanged(nameof(Enabled));
                }
            }
        }

        public void Enable()
        {
            VerifyCalledOnUIThread();
            // Returns early when already enabled, so OnEnabled runs only on a false-to-true
            // change.
            if (_isEnabled)
            {
                return;
            }

            // Setting the property raises the Enabled change before the hook runs, so an OnEnabled
            // override already sees Enabled as true.
            Enabled = true;
            OnEnabled();
        }

        public void Disable()
        {
            VerifyCalledOnUIThread();
            // Mirrors Enable: OnDisabled runs only when the flag actually goes from true to false,
            // and only after that change has been raised.
            if (!Enabled)
            {
                return;
            }

            Enabled = false;
            OnDisabled();
        }

        protected void VerifyCalledOnUIThread()
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            VerifyCalledOnUIThread();

            // Delegates are immutable, so copying to a local means a handler added or removed
            // during the call does not change which handlers this raise reaches.
            var propertyChange = _propertyChangedEvent;
            if (propertyChange != null)
            {
                propertyChange(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnEnabled()
        {
            VerifyCalledOnUIThread();
        }

        protected virtual void OnDisabled()
        {
            VerifyCalledOnUIThread();
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                VerifyCalledOnUIThread();
                _propertyChangedEvent += value;
            }
            remove
            {
                VerifyCalledOnUIThread();
                _propertyChangedEvent -= value;
            }
        }

        /// <summary>
        /// Gives subclasses the combined handler list so they can invoke it directly instead of
        /// going through OnPropertyChanged.
        /// </summary>
        protected PropertyChangedEventHandler PropertyChangedEvent
        {
            get
            {
                VerifyCalledOnUIThread();
                return _propertyChangedEvent;
            }
        }
    }
}
