using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Sollavo.Core.Windows
{
    /// <summary>
    /// A named holder of toolbars.
    /// </summary>
    public interface IToolbarTray
    {
        string Name { get; }

        //
        // Gets the collection of Toolbars that currently appear on the Tray
        //
        Collection<ToolBar> ToolBars { get;	}
    }
}
