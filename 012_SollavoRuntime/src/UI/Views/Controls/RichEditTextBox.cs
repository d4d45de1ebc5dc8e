/*
 * Declares the text box for rich-edit cells, adding nothing beyond the generic base bound to
 * RichEditViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.UI.ViewModel;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Core;
using Sollavo.Core.UniformId;


namespace Sollavo.Runtime.UI.Views.Controls
{
	public class RichEditTextBox : TextBoxWithUiHandler<RichEditViewModel>
    {
    }
}
