/*
 * Holds a scroll bar's state as bindable view-model properties: its range, current position,
 * visible extent and step sizes. Each setter stores the value and raises PropertyChanged with the
 * property's name only when the value differs, so assigning an unchanged value is silent. Nothing
 * here keeps the values consistent with each other; for example, Value is not clamped between
 * Minimum and Maximum.
 */
using System.Windows;
using Sollavo.Core.Model;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class ScrollBarView : ViewModelBase
    {
        private double _minimum;
        private double _maximum;
        private double _value;
        private double _viewportSize;
        private double _smallChange;
        private double _largeChange;

        public double Minimum
        {
            get { return _minimum; }
            set
            {
                // This is a plain double comparison, and NaN never equals itself, so assigning NaN
                // raises the notification every time.
                if (_minimum != value)
                {
                    _minimum = value;
                    OnPropertyChanged("Minimum");
                }
            }
        }

        public double Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum != value)
                {
                    _maximum = value;
                    OnPropertyChanged("Maximum"); 
                }
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public double ViewportSize
        {
            get { return _viewportSize; }
            set
            {
                if (_viewportSize != value)
                {
                    // The viewport size is stored as given; Maximum and Value are not adjusted to
                    // it.
                    _viewportSize = value;
                    OnPropertyChanged("ViewportSize");
                }
            }
        }

        public double SmallChange
        {
            get { return _smallChange; }
            set
            {
                if (_smallChange != value)
                {
                    _smallChange = value;
                    OnPropertyChanged("SmallChange");
                }
            }
        }

        public double LargeChange
        {
            get { return _largeChange; }
            set
            {
                if (_largeChange != value)
                {
                    _largeChange = value;
                    OnPropertyChanged("LargeChange");
                }
            }
        }
    }
}
