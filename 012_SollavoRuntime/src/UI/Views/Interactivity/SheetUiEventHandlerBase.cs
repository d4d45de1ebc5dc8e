/*
 * Supplies a do-nothing implementation of ISheetUiEventHandler<TContext>: every keyboard,
 * text-input, mouse-button, wheel, move, double-click and click hook has an empty body.
 * AllowEditOfUnboundCells, AllowSelectionOfUnboundCells and NavigateTab all return false. A
 * handler derives from it and overrides only the hooks it needs, leaving the rest inert. Each hook
 * receives the context object alongside the WPF event arguments. The button, move and double-click
 * hooks also take a Point, which the base ignores.
 */
using System.Windows;
using System.Windows.Input;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
    public class SheetUiEventHandlerBase<TContext> : ISheetUiEventHandler<TContext>
    {
        public virtual void PreviewKeyDown (TContext context, KeyEventArgs e) { }

        public virtual void KeyDown (TContext context, KeyEventArgs e) { }

        public virtual void PreviewTextInput (TContext context, TextCompositionEventArgs e) { }

        public virtual void TextInput (TContext context, TextCompositionEventArgs e) { }

        public virtual void KeyUp (TContext context, KeyEventArgs e) { }

        public virtual void PreviewLeftButtonDown (TContext context, MouseButtonEventArgs e, Point pt) { } 

        public virtual void LeftButtonDown (TContext context, MouseButtonEventArgs e, Point pt) { }

        public virtual void LeftButtonUp (TContext context, MouseButtonEventArgs e, Point pt) { }
        
        public virtual void PreviewRightButtonDown (TContext context, MouseButtonEventArgs e, Point pt) { }

        public virtual void RightButtonDown (TContext context, MouseButtonEventArgs e, Point pt) { }

        public virtual void RightButtonUp (TContext context, MouseButtonEventArgs e, Point pt) { }
        
        public virtual void MouseWheel (TContext context, MouseWheelEventArgs e) { }

        public virtual void MouseMove (TContext context, MouseEventArgs e, Point pt) { }

        public virtual void MouseDoubleClick (TContext context, MouseButtonEventArgs e, Point pt) { }

        public virtual void Click (TContext context, RoutedEventArgs routedEventArgs){}

        public virtual bool AllowEditOfUnboundCells { get { return false; } }

        public virtual bool AllowSelectionOfUnboundCells { get { return false; } }

        public virtual bool NavigateTab (TContext context) { return false; }
    }
}
