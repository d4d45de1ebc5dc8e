using System.Windows;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    // The lowest base class for all visual elements.
    // This class serves mostly as a mixin for our target frameworks features
    // (e.g. WPF DependencyObject properties, ModelViewState support etc.)
    public class SheetViewModelElementBase : DependencyObjectViewModelBase
    {
        public SheetViewModelElementBase(SheetViewModel sheet)
        {
            Sheet = sheet;
        }

        public SheetViewModel Sheet { get; protected set; }
    }
}
