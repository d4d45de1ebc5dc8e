/*
 * Code-behind for the sync dialog. The view model is set as DataContext before
 * InitializeComponent, so XAML bindings see it from the start.
 */
using Sollavo.Core.Statistics;
using Sollavo.iFirm.Client.External.Sollavo.UI.Wpf.UI;
using System.Windows;
using System.Windows.Controls;

namespace Sollavo.iFirm.Client.Contacts
{
    internal partial class SyncContactView : StandardDialog
    {
        public SyncContactView(ISyncContactViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
