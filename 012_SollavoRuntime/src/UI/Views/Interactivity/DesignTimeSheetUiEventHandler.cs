using System.Windows;
using System.Windows.Input;
using Sollavo.Core;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
    /// <summary>
    /// UI Event handler for the edit form for Designers using DesignMode.ClientWithBootstrap.
    /// This class is able to mimic the behavior of the normal (non-design-time) UI Event handler, which is useful
    /// for debugging of the User Interface behavior of the client application without resorting to actually running it.
    /// In particular, the default behaviors just work without having to code in additional functionality.
    /// </summary>
    public class DesignTimeSheetUiEventHandler :
        ClientAppSheetUiEventHandler
    {
        #region Public properties

        /// <summary>
        /// Both flags start true, and in mimic mode they turn off to match the client application.
        /// </summary>
        public override bool AllowEditOfUnboundCells => !_mimicAppDefaultSettings;

        public override bool AllowSelectionOfUnboundCells => !_mimicAppDefaultSettings;

        #endregion

        #region Public methods

        public override void LeftButtonDown(SheetViewModel model, MouseButtonEventArgs e, Point pt)
        {
            LeftButtonDown(model, e, pt, _mimicAppDefaultSettings);
        }

        public override void MouseDoubleClick(SheetViewModel model, MouseButtonEventArgs e, Point pt)
        {
            // A double-click starts editing in both modes, as in the client application; a single
            // click starts it only in mimic mode.
            MouseDoubleClick(model, e, pt, true);
        }

        public override void RightButtonUp(SheetViewModel context, MouseButtonEventArgs e, Point pt)
        {
            // Alt plus right-click toggles mimic mode; the base handler still runs either way.
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                _mimicAppDefaultSettings = !_mimicAppDefaultSettings;
            }

            base.RightButtonUp(context, e, pt);
        }

        #endregion

        #region Private fields

        private bool _mimicAppDefaultSettings = false;

        #endregion
    }
}
