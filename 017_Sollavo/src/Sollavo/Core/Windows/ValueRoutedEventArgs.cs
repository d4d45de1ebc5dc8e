/*
 * Routed event arguments that carry a single value of any type, which handlers along the route can
 * also replace.
 */
using System.Windows;

namespace Sollavo.Core.Windows
{
    public class ValueRoutedEventArgs<TValue>:RoutedEventArgs
    {
        public ValueRoutedEventArgs(TValue value)
        {
            Value = value;
        }

        public TValue Value { get; set; }
    }
}
