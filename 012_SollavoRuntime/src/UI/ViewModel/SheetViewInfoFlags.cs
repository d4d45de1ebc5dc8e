/*
 * Combinable bit flags for sheet view attributes; for example, Page | Hidden gives 0x21.
 */
using System;

namespace Sollavo.Runtime.UI.ViewModel
{
    [Flags]
    public enum SheetViewInfoFlags
    {
        None = 0,
        Page = 0x01,
        Worksheet = 0x02,
        Support = 0x04,
        Development = 0x08,
        ItemizedList = 0x10,
        Hidden = 0x20
    }
}
