/*
 * Handles keyboard and mouse input for a rich-edit cell, deciding per key whether the cell keeps
 * it, a selection list takes it, or the sheet's own handler gets it. Boolean cells are toggled by
 * a left click or by X, Space or Y, and a left press starts editing on the sheet. Typed text is
 * screened by the view model before it reaches the box.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.UI.Views.Controls;
using Sollavo.Runtime.UI.ViewModel;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Core;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
    public class RichEditUiEventHandler : SheetUiEventHandlerWithFocus<RichEditViewModel>
    {
        /// <summary>
        /// For non-boolean cells, navigation keys pass through up to three stages: an in-edit exit
        /// for Left and Right, the selection list handler, then the sheet's handler.
        /// </summary>
        public override void PreviewKeyDown(RichEditViewModel context, KeyEventArgs e)
        {
            var sheet = context.Sheet;
            switch (e.Key)
            {
                case Key.Tab:
                case Key.Return:
                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                    if (!context.IsBooleanModel)
                    {
                        // The user may have taken some actions while editing the cell.
                        if (context.EditState == EditDisplayMode.Edit && context.Sheet.EditsOccurred)
                        {
                            // Break and return both leave without calling the sheet handler and
                            // without marking the event handled, so the arrow reaches the text box
                            // as caret movement.
                            if (e.Key == Key.Left)
                                break; // Don't eat the movement command
                            if (e.Key == Key.Right)
                                return; // similar issue
                        }

                        // The selection list gets the key first; only when it marks the event
                        // handled is the sheet handler skipped.
                        if (context.HasSelectableItems && context.SelectionListKeyHandler != null)
                        {
                            context.SelectionListKeyHandler.Invoke(e);
                            if (e.Handled)
                                return;
                        }
                    }

                    sheet.SheetUiEventHandler.PreviewKeyDown(sheet, e);
                    break;

                case Key.Escape:
                    sheet.CancelEdit();
                    e.Handled = true;
                    break;
                default:
                    // Only unmodified keys toggle, so, for example, Ctrl+X on a boolean cell is
                    // left alone.
                    if (Keyboard.Modifiers == ModifierKeys.None && context.IsBooleanModel)
                    {
                        if (e.Key == Key.X || e.Key == Key.Space || e.Key == Key.Y)
                        {
                            context.BooleanValue = !context.BooleanValue;
                            e.Handled = true;
                        }
                    }
                    break;
            }
        }

        public override void PreviewTextInput(RichEditViewModel context, TextCompositionEventArgs e)
        {
            if (context.SelectionList.Items.Any())
                return; // In this case, we don't want to handle keyboard input

            // Validate the input
            if (context.ValidateKeyboardInput(e.Text))
            {
                // In WPF, setting Handled on PreviewTextInput keeps the text out of the box, so a
                // true result from the validation rejects the typed text.
                e.Handled = true;
                return;
            }
            // otherwise, accept the input
        }

        public override void PreviewLeftButtonDown(RichEditViewModel context, MouseButtonEventArgs e, Point pt)
        {
            base.PreviewLeftButtonDown(context, e, pt);
            var sheet = context.Sheet;
            // Begins editing only if the sheet is not already editing, so repeated clicks do not
            // restart an edit.
            if (sheet.EditingState != EditingState.Editing)
                sheet.BeginEdit(false);
            // Enter editing mode when the mouse button is first pressed

        }

        public override void LeftButtonUp(RichEditViewModel context, MouseButtonEventArgs e, Point pt)
        {
            // The toggle happens before the base handler runs.
            if (context.IsBooleanModel)
            {
                context.BooleanValue = !context.BooleanValue;
            }

            base.LeftButtonUp(context, e, pt);
        }
    }
}
