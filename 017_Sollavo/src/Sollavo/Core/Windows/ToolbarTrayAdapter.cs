/*
 * Exposes a WPF ToolBarTray as IToolbarTray and tolerates a null tray, in which case Name reads as
 * empty and ToolBars as null.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Sollavo.Core.Windows
{
    public class ToolbarTrayAdapter:IToolbarTray
    {
        public ToolbarTrayAdapter(ToolBarTray tray)
        {
            Tray = tray;
        }
        

        public ToolBarTray Tray
        {
            get;
            set;
        }

        public string Name
        {
            get { return Tray == null ? string.Empty : Tray.Name; }
        }

        public Collection<ToolBar> ToolBars
        {
            // Returns the tray's own collection, so adding or removing through it changes the tray
            // itself.
            get { return Tray == null ? null : Tray.ToolBars; }
        }
    }
}
