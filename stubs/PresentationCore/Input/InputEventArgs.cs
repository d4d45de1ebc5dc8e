// Stand-in for WPF's routed input events (System.Windows / System.Windows.Input, PresentationCore):
// 012's sheet view model names them in its key and mouse handlers (ISheetUiEventHandler), so they
// must load for the view model to run; the members are those the handlers read (Handled, the key,
// the text typed, the wheel's delta). No input system raises them under Mono: they only load.
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}

namespace System.Windows.Input
{
    public class InputEventArgs : RoutedEventArgs
    {
    }

    public class KeyboardEventArgs : InputEventArgs
    {
    }

    public class KeyEventArgs : KeyboardEventArgs
    {
        public Key Key { get; }
    }

    public class TextCompositionEventArgs : InputEventArgs
    {
        public string Text { get; }
    }

    public class MouseEventArgs : InputEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public int ClickCount { get; }
    }

    public class MouseWheelEventArgs : MouseEventArgs
    {
        public int Delta { get; }
    }
}
