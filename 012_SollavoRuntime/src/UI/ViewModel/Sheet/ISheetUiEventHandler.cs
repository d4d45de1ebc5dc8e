/*
 * Declares a handler for WPF keyboard, mouse and click input on a sheet; every call also receives
 * a caller-supplied context. Preview and non-preview pairs follow WPF's tunneling and bubbling
 * routed events. Button, move and double-click calls also receive a point. Two flags say whether
 * unbound cells may be edited or selected. NavigateTab handles tab movement and returns a bool.
 */
using System.Windows;
using System.Windows.Input;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// TContext is contravariant, so a handler written for a base context type can be used where a
    /// derived context type is expected.
    /// </summary>
    public interface ISheetUiEventHandler<in TContext>
    {
        void PreviewKeyDown(TContext context, KeyEventArgs e);
        void KeyDown(TContext context, KeyEventArgs e);
        void PreviewTextInput(TContext context, TextCompositionEventArgs e);
        void TextInput(TContext context, TextCompositionEventArgs e);
        void KeyUp(TContext context, KeyEventArgs e);
        void PreviewLeftButtonDown(TContext context, MouseButtonEventArgs e, Point pt);
        void LeftButtonDown(TContext context, MouseButtonEventArgs e, Point pt);
        void LeftButtonUp(TContext context, MouseButtonEventArgs e, Point pt);
        void PreviewRightButtonDown(TContext context, MouseButtonEventArgs e, Point pt);
        void RightButtonDown(TContext context, MouseButtonEventArgs e, Point pt);
        void RightButtonUp(TContext context, MouseButtonEventArgs e, Point pt);
        void MouseWheel(TContext context, MouseWheelEventArgs e);
        void MouseMove(TContext context, MouseEventArgs e, Point pt);
        void MouseDoubleClick(TContext context, MouseButtonEventArgs e, Point pt);
        void Click(TContext context, RoutedEventArgs routedEventArgs);

        bool AllowEditOfUnboundCells { get; }

        bool AllowSelectionOfUnboundCells { get; }

        bool NavigateTab(TContext context);
    }
}
