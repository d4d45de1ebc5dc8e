/*
 * Exposes the option selected in a standard dialog, readable and settable.
 */
namespace Sollavo.iFirm.Client.External.Sollavo.UI.Wpf.UI
{
    interface IStandardDialogViewModel
    {
        object SelectedOption
        {
            get;
            set;
        }
    }
}
