/*
 * Opens the bundled compiled help file at a fixed help context each time it runs, and is always
 * enabled.
 */
using System;
using System.IO;
using System.Windows.Input;

namespace Sollavo.LorviLin.IFirm
{
    public class InvoiceHelpCommand : ICommand
    {
        #region ICommand Members

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            // The path starts from the application's base directory rather than the working
            // directory, so launching from elsewhere still finds the help file.
            String helpFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help\\"), "fedgen.chm");
            HH1Interop.HtmlHelp_HelpContext(0, helpFile, 3907u);
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        #endregion
    }
}
