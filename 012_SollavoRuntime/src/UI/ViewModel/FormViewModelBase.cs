/*
 * Empty non-generic form view model that only inherits ViewModelBase.
 */
using Sollavo.Core.Model;

namespace Sollavo.Runtime.UI.ViewModel
{
    public class FormViewModelBase
        : ViewModelBase
    {
    }
}
