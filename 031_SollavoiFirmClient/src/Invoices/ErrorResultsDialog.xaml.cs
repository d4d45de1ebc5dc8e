/*
 * Code-behind for a WPF dialog built on StandardDialog; it only loads its XAML-defined layout.
 */
using System.Windows;
using Sollavo.iFirm.Client.External.Sollavo.UI.Wpf.UI;
namespace Sollavo.iFirm.Client.Invoices
{
    /// <summary>
    /// Interaction logic for ErrorResultsDialog.xaml
    /// </summary>
    internal partial class ErrorResultsDialog : StandardDialog
    {
        public ErrorResultsDialog ()
        {
            // Builds the controls declared in the XAML; without this call the dialog would show
            // nothing.
            InitializeComponent ();
        }
    }
}
