/*
 * Holds the option picked in a StandardDialog as an object, plus a generic variant that casts it
 * to T on read.
 */
namespace Sollavo.iFirm.Client.External.Sollavo.UI.Wpf.UI
{
    internal class StandardDialogViewModel : IStandardDialogViewModel
    {
        public object SelectedOption { get; set; }
    }

    internal class StandardDialogViewModel<T> : StandardDialogViewModel
    {
        public new T SelectedOption
        {
            get
            {
                return (T)base.SelectedOption;
            }
            set
            {
                base.SelectedOption = value;
            }
        }
    }
}
