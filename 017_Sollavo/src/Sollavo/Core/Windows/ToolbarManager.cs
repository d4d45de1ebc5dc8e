/*
 * Static registry of toolbar trays keyed by dock position, shared by every caller in the process,
 * plus a list of the toolbars each tray held when it was registered. A tray must be registered for
 * a position before Add can place toolbars there. Add moves a toolbar out of the tray that
 * currently parents it and into the tray registered for the target dock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Sollavo.Core.Collections;

namespace Sollavo.Core.Windows
{
    public static class ToolbarManager
    {
        private static Dictionary<Dock, IToolbarTray> _toolbarTrays = new Dictionary<Dock,IToolbarTray>();
        private static SortableObservableCollection<ToolBar> _toolbars = new SortableObservableCollection<ToolBar>();

        public static IEnumerable<ToolBar> Toolbars { get { return _toolbars; } }

        public static void Register(IToolbarTray tray, Dock position)
        {
            // A second tray for the same position replaces the first one in the dictionary, but
            // the first tray's toolbars stay in _toolbars. Toolbars added to a tray later are not
            // added to _toolbars.
            _toolbarTrays[position] = tray;
            _toolbars.AddRange(tray.ToolBars);
        }

        public static void Add(ToolBar toolbar, Dock position)
        {
            if (toolbar == null) { return; }

            // This overload always returns an adapter, even when the toolbar's parent is not a
            // ToolBarTray. In that case the adapter's ToolBars is null, which the check below
            // tests.
            IToolbarTray oldTray = GetParentTray(toolbar);
            IToolbarTray newTray = GetParentTray(position);

            if (oldTray != null && oldTray.ToolBars != null && oldTray.ToolBars.Contains(toolbar))
            {
                oldTray.ToolBars.Remove(toolbar);
            }

            // When no tray is registered for the position, the toolbar is still taken out of its
            // old tray and ends up in none.
            if (newTray != null && !newTray.ToolBars.Contains(toolbar))
            {
                newTray.ToolBars.Add(toolbar);
            }
        }

        public static IToolbarTray GetParentTray(Dock position)
        {
            IToolbarTray val;
            // An unregistered position leaves val as null.
            _toolbarTrays.TryGetValue(position, out val);
            return val;
        }

        public static IToolbarTray GetParentTray(ToolBar toolbar)
        {
            ToolBarTray realTray = toolbar.Parent as ToolBarTray;
            return new ToolbarTrayAdapter(realTray);
        }

        public static bool TrayExists(Dock position)
        {
            return _toolbarTrays.ContainsKey(position);
        }    
    }
}
