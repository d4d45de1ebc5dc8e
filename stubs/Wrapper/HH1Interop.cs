// Stand-in for the desktop program's HTML Help interop (HtmlHelp in hhctrl.ocx, HH_HELP_CONTEXT).
// The Windows help viewer does not exist here: the request is written to the error stream, so
// a Help button runs and shows which topic of which help file it asked for.
using System;

namespace Wrapper
{
    public static class HH1Interop
    {
        /// <summary>Opens the help file at a topic; returns the viewer window handle (0: no window here).</summary>
        public static int HtmlHelp_HelpContext(int hwndCaller, string helpFile, uint contextId)
        {
            Console.Error.WriteLine("HtmlHelp: " + helpFile + " topic " + contextId);
            return 0;
        }
    }
}
