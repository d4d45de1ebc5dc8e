/*
 * Empty subclass of ViewModelBase that declares no members of its own.
 */
using Sollavo.Core.Model;

namespace Sollavo.Runtime.UI.ViewModel
{
    public class FormsetViewModelBase : ViewModelBase
    {
    }
}
