using System.Windows;
using System.Windows.Input;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
    /// <summary>Encapsulates sheet UI interactivity enabling focus control.</summary>
    public class SheetUiEventHandlerWithFocus<TContext> : SheetUiEventHandlerBase<TContext>
        where TContext : SheetViewModelElementBase, IFocusable, ISupportUiEventHandler<TContext>
    {
        /// <summary>
        /// Sets focus only when the context does not already want it, so clicks on a focused
        /// element do not call SetFocus again. Elements with no sheet are ignored.
        /// </summary>
        public override void PreviewLeftButtonDown(TContext context, MouseButtonEventArgs e, Point pt)
        {
            var sheet = context.Sheet;
            if (sheet != null && !context.WantsFocus)
            {
                // controls that are visually rendered, but not modeled e.g. button
                sheet.SetFocus(context);
            }
        }
    }
}
