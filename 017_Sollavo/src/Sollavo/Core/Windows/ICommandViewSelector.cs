/*
 * Exposes the selected command view and raises property-change notifications for bindings.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Sollavo.Core.Windows
{
    public interface ICommandViewSelector : INotifyPropertyChanged
    {
        SollavoCommandView SelectedCommand { get; }
    }
}
