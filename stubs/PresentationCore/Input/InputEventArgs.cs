// Stand-in for WPF's routed input events (System.Windows / System.Windows.Input, PresentationCore):
// 012's sheet view model names them in its key and mouse handlers (ISheetUiEventHandler), so they
// must load for the view model to run; the members are those the handlers read (Handled, the key,
// the text typed, the wheel's delta). No input system raises them under Mono: a host makes them.
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}

namespace System.Windows.Input
{
    public class InputEventArgs : RoutedEventArgs
    {
        public InputEventArgs(object inputDevice, int timestamp)
        {
            Timestamp = timestamp;
        }

        public int Timestamp { get; private set; }
    }

    public class KeyboardEventArgs : InputEventArgs
    {
        public KeyboardEventArgs(object keyboard, int timestamp) : base(keyboard, timestamp)
        {
        }
    }

    public class KeyEventArgs : KeyboardEventArgs
    {
        public KeyEventArgs(object keyboard, object inputSource, int timestamp, Key key) : base(keyboard, timestamp)
        {
            Key = key;
        }

        public Key Key { get; private set; }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class TextCompositionEventArgs : InputEventArgs
    {
        public TextCompositionEventArgs(object inputDevice, string text) : base(inputDevice, Environment.TickCount)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    public delegate void TextCompositionEventHandler(object sender, TextCompositionEventArgs e);

    public class MouseEventArgs : InputEventArgs
    {
        public MouseEventArgs(object mouse, int timestamp) : base(mouse, timestamp)
        {
        }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(object mouse, int timestamp, int clickCount) : base(mouse, timestamp)
        {
            ClickCount = clickCount;
        }

        public int ClickCount { get; private set; }
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseWheelEventArgs : MouseEventArgs
    {
        public MouseWheelEventArgs(object mouse, int timestamp, int delta) : base(mouse, timestamp)
        {
            Delta = delta;
        }

        public int Delta { get; private set; }
    }

    public delegate void MouseWheelEventHandler(object sender, MouseWheelEventArgs e);
}
