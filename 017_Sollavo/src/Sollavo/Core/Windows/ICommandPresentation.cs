/*
 * Defines where commands appear (context menu, menu bar or toolbar) and how they are drawn. It
 * also defines an editable set of display properties for one command: caption, icon, tooltip,
 * check state, visibility, separator flag and priority.
 */
using System.Windows.Controls;

namespace Sollavo.Core.Windows
{
    public enum CommandPresentationType
    {
        ContextMenu,
        Menubar,
        Toolbar
    }

    public enum CommandPresentationStyle
    {
        None,

        DefaultStyle,

        ImageAndText,

        ImageOnly,

        TextOnly,

        TextOnlyInMenu
    }

    public interface ICommandPresentation
    {
        string Name { get; set; }
        Image Icon { get; set; }
        string Caption { get; set; }
        string ToolTip { get; set; }
        bool Checkable { get; set; }
        bool Checked { get; set; }
        bool Visible { get; set; }
        bool IsSeparator { get; set; }
        double Priority { get; set; }
        bool ShowCaption { get; set; }
        bool ShowIcon { get; set; }
    }
}
