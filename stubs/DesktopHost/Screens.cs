// Part of the desktop program's stand-in (see Program.cs): what the commands that stand in for the
// user at a part's screens share.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DesktopHost
{
    public static class Screens
    {
        /// <summary>Every control of a screen, at any depth, each before its own.</summary>
        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Saves a picture of the screen as it shows, as a PNG file.</summary>
        public static void Shot(Form form, string file)
        {
            form.Refresh();
            Application.DoEvents();
            using (var bitmap = new Bitmap(form.Width, form.Height))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                bitmap.Save(file, ImageFormat.Png);
            }
        }

        /// <summary>A message box's text (kept in the form Mono shows it with), or null for other screens.</summary>
        public static string MessageText(Form form) =>
            form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form)?.ToString();
    }
}
