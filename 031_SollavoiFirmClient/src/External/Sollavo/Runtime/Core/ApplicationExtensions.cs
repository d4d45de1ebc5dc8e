using System.Linq;
using System.Windows;

namespace Sollavo.Runtime.Core
{
    public static class ApplicationExtensions
    {
        /// <summary>
        /// The active window of the application, else its main window.
        /// </summary>
        public static Window GetCurrentActiveWindow(this Application application)
        {
            return application.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? application.MainWindow;
        }
    }
}
