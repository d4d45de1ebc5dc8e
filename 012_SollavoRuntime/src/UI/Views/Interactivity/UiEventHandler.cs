/*
 * Routes WPF input from an element to the sheet interaction handler of that element's data
 * context. WireUp subscribes static handlers to keyboard, text and mouse events; each handler
 * reads the element's DataContext as TDataContext and forwards the event, plus the pointer
 * position for button and move events, to context.SheetUiEventHandler. Preview key-downs first
 * pass through an automation interceptor that, while a modifier is held, collects F24-delimited
 * letter, digit and space keys into a static sequence and on Return hands a command and its
 * parameters to context.ProcessAutomationCommand.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
    /// <summary>
    /// Because the class is static and generic, each TDataContext type has its own automation
    /// sequence, shared by every element wired with that type.
    /// </summary>
    public static class UiEventHandler<TDataContext> where TDataContext : class, ISupportUiEventHandler<TDataContext>
    {
        private const Key AutomationInputStartKey = Key.F24;
        private const Key AutomationInputEndKey = Key.Return;
        private const string AutomationStartChar = "§";
        private const string AutomationSeparateChar = "☼";
        /// <summary>
        /// Accumulates the automation entry across key presses; emptied whenever a key arrives
        /// without a modifier or breaks the expected pattern.
        /// </summary>
        private static string _automationSequence;

        public static void WireUp(FrameworkElement element) { UiEventHandler<TDataContext>.WireUp(element, HostedControlType.Default); }

        public static void WireUp(FrameworkElement element, HostedControlType hostedControlType)
        {
            // A Button must really be a Button, otherwise an exception names the actual type;
            // button wiring attaches a click handler but no preview key handler, TextBox gets the
            // space-aware preview handler and every other type the plain one. Each call subscribes
            // again, so wiring one element twice forwards every event twice.
            switch (hostedControlType)
            {
                case HostedControlType.Button:
                    var button = element as System.Windows.Controls.Button;
                    if (button == null)
                        throw new Exception(string.Format("Expected a Button control but got {0}", element.GetType().FullName));

                    button.Click += UiEventHandler<TDataContext>.ButtonClickClickHandler;
                    break;

                case HostedControlType.TextBox:
                    element.PreviewKeyDown += UiEventHandler<TDataContext>.TextBoxPreviewKeyDownHandler;
                    break;

                default:
                    element.PreviewKeyDown += UiEventHandler<TDataContext>.PreviewKeyDownHandler;
                    break;
            }

            // general input handlers
            element.PreviewTextInput += UiEventHandler<TDataContext>.PreviewTextInputHandler;
            element.TextInput += UiEventHandler<TDataContext>.TextInputHandler;
            element.KeyDown += UiEventHandler<TDataContext>.KeyDownHandler;
            element.KeyUp += UiEventHandler<TDataContext>.KeyUpHandler;

            // mouse handlers, left
            element.PreviewMouseLeftButtonDown += UiEventHandler<TDataContext>.PreviewMouseLeftButtonDownHandler;
            element.MouseLeftButtonDown += UiEventHandler<TDataContext>.MouseLeftButtonDownHandler;
            element.MouseLeftButtonUp += UiEventHandler<TDataContext>.MouseLeftButtonUpHandler;

            // mouse handlers, right
            element.PreviewMouseRightButtonDown += UiEventHandler<TDataContext>.PreviewMouseRightButtonDownHandler;
            element.MouseRightButtonDown += UiEventHandler<TDataContext>.MouseRightButtonDownHandler;
            element.MouseRightButtonUp += UiEventHandler<TDataContext>.MouseRightButtonUpHandler;

            // misc mouse events
            element.MouseMove += UiEventHandler<TDataContext>.MouseMoveHandler;
            element.MouseWheel += UiEventHandler<TDataContext>.MouseWheelHandler;
        }

        #region Event Handlers

        private static void MouseWheelHandler(object sender, MouseWheelEventArgs e)
        {
            // Every handler follows this pattern: the sender is the element WireUp subscribed, its
            // DataContext must be a TDataContext, and the event is dropped silently when it is not
            // or when the context has no SheetUiEventHandler.
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.MouseWheel(context, e);
        }

        private static void ButtonClickClickHandler(object sender, RoutedEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.Click(context, e);
        }

        private static void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            // Positions are measured relative to the element that raised the event.
            if (handler != null) handler.MouseMove(context, e, e.GetPosition((IInputElement)sender));
        }

        private static void MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.RightButtonUp(context, e, e.GetPosition((IInputElement)sender));
        }

        private static void MouseRightButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.RightButtonDown(context, e, e.GetPosition((IInputElement)sender));
        }

        private static void PreviewMouseRightButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.PreviewRightButtonDown(context, e, e.GetPosition((IInputElement)sender));
        }

        private static void MouseLeftButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.LeftButtonUp(context, e, e.GetPosition((IInputElement)sender));
        }

        private static void MouseLeftButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.LeftButtonDown(context, e, e.GetPosition((IInputElement)sender));
        }

        private static void PreviewMouseLeftButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler == null) return;

            // A second click is reported as a double click first; if that marks the event handled,
            // the ordinary preview left-button-down is not forwarded.
            if (e.ClickCount == 2) handler.MouseDoubleClick(context, e, e.GetPosition((IInputElement)sender));
            if (!e.Handled) handler.PreviewLeftButtonDown(context, e, e.GetPosition((IInputElement)sender));
        }

        private static void KeyUpHandler(object sender, KeyEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.KeyUp(context, e);
        }

        private static void TextInputHandler(object sender, TextCompositionEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.TextInput(context, e);
        }

        private static void PreviewTextInputHandler(object sender, TextCompositionEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.PreviewTextInput(context, e);
        }

        private static void KeyDownHandler(object sender, KeyEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.KeyDown(context, e);
        }        

        private static void PreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            // Keys consumed by automation entry never reach the sheet handler.
            if (UiEventHandler<TDataContext>.InterceptAutomationKey(context, e)) return;

            var handler = context.SheetUiEventHandler;
            if (handler != null) handler.PreviewKeyDown(context, e);
        }

        private static void TextBoxPreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext as TDataContext;
            if (context == null) return;

            if (UiEventHandler<TDataContext>.InterceptAutomationKey(context, e)) return;

            var handler = context.SheetUiEventHandler;
            if (handler == null) return;

            // Space is offered in turn to preview key-down, key-down and a synthesized text input
            // so that check boxes and selection lists can take it before the text box does; any
            // stage that handles it stops the chain, and if none does the key reaches the text box
            // normally.
            if (e.Key == Key.Space)
            {
                handler.PreviewKeyDown(context, e);
                if (e.Handled) return;

                // deal with wiring up on a checkbox/selection list.
                handler.KeyDown(context, e);
                if (e.Handled) return;

                // Simulated key-down
                var previewTea = new TextCompositionEventArgs(
                    e.Device, new TextComposition(InputManager.Current, Keyboard.FocusedElement, " "))
                    { RoutedEvent = FrameworkElement.PreviewTextInputEvent };

                handler.PreviewTextInput(context, previewTea);
                if (previewTea.Handled)
                {
                    e.Handled = true;
                    return;
                }

                // The same args object is reused for the text-input stage by switching its routed
                // event.
                previewTea.RoutedEvent = FrameworkElement.TextInputEvent;
                handler.TextInput(context, previewTea);
                if (previewTea.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
                handler.PreviewKeyDown(context, e);
        }

        private static bool InterceptAutomationKey(TDataContext context, KeyEventArgs e)
        {
            // Automation entry requires Alt, Ctrl or Shift held; a key without one clears the
            // sequence and passes through. Holding Shift and pressing F24, O, P, E, N, F24, 1, 2
            // and Return builds '§OPEN☼12' and dispatches it.
            var hasModifier = (Keyboard.Modifiers & (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift)) != 0;
            if (!hasModifier)
            {
                UiEventHandler<TDataContext>._automationSequence = string.Empty;
                return false;
            }

            // F24 opens a sequence with the start marker, or appends a separator to one already
            // begun, so each further F24 starts a new parameter.
            if (e.Key == UiEventHandler<TDataContext>.AutomationInputStartKey)
            {
                if (string.IsNullOrEmpty(UiEventHandler<TDataContext>._automationSequence))
                    UiEventHandler<TDataContext>._automationSequence = UiEventHandler<TDataContext>.AutomationStartChar;
                else
                    UiEventHandler<TDataContext>._automationSequence += UiEventHandler<TDataContext>.AutomationSeparateChar;

                e.Handled = true;
                return true;
            }

            // Other keys are captured only after the start marker; otherwise they pass through
            // untouched.
            if (string.IsNullOrEmpty(UiEventHandler<TDataContext>._automationSequence)
                || !UiEventHandler<TDataContext>._automationSequence.StartsWith(UiEventHandler<TDataContext>.AutomationStartChar))
            {
                UiEventHandler<TDataContext>._automationSequence = string.Empty;
                return false;
            }

            // Return dispatches the collected sequence and clears it; the key is still marked
            // handled.
            if (e.Key == UiEventHandler<TDataContext>.AutomationInputEndKey)
            {
                // execute command
                UiEventHandler<TDataContext>.ProcessAutomationSequence(context, UiEventHandler<TDataContext>._automationSequence);

                // clear command entry
                UiEventHandler<TDataContext>._automationSequence = string.Empty;
            }
            else if (e.Key >= Key.A && e.Key <= Key.Z)
                UiEventHandler<TDataContext>._automationSequence += e.Key.ToString();
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
                UiEventHandler<TDataContext>._automationSequence += e.Key.ToString().Substring(1, 1);
            else if (e.Key == Key.Space)
                UiEventHandler<TDataContext>._automationSequence += @" ";
            else
            {
                // Any other key abandons the sequence and is left for normal handling.
                UiEventHandler<TDataContext>._automationSequence = string.Empty;
                return false;
            }

            e.Handled = true;
            return true;
        }

        private static void ProcessAutomationSequence(TDataContext context, string sequence)
        {
            // A sequence with no separator, meaning F24 was pressed only once, is ignored.
            if (!sequence.StartsWith(UiEventHandler<TDataContext>.AutomationStartChar) ||
                !sequence.Contains(UiEventHandler<TDataContext>.AutomationSeparateChar)) return;

            // +-------+---+--+---+--+---+--+---+--+
            // +   §   | X |☼ | X |☼ | X |☼ | X |☼ + 
            // +---+---+---+--+---+--+---+--+---+--+ 

            string command = sequence.Extract(UiEventHandler<TDataContext>.AutomationStartChar, UiEventHandler<TDataContext>.AutomationSeparateChar);
            const char split = '☼';
            char convert = Convert.ToChar(UiEventHandler<TDataContext>.AutomationSeparateChar);
            // Parameters are everything after the first separator, split on it: '§OPEN☼1☼2' yields
            // '1' and '2', and a trailing separator adds an empty last parameter.
            var parameters = sequence.Remove(0, sequence.IndexOf(convert) + 1).Split(split);
            context.ProcessAutomationCommand(command, parameters);
        }

        #endregion Event Handlers
    }
}
